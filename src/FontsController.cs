/*
 * Picks a font folder from the screen height once, in Start, and loads the block font from it into
 * every GUI skin, menu header and text component the scenes use. The folder name is kept in the
 * static ResourcesFolder for other code to read. The in-game interface and the mode-selection
 * menus are each updated only when their singleton is present, so one script serves both scenes.
 */
using UnityEngine;

public class FontsController : MonoBehaviour
{

	#region Nested Types

	public enum FontsSize
	{
		iPad,
		iPhone3gs,
		iPhone4,
		ipadAir
	}

	#endregion

	#region Instance Properties

	/// <summary>
	/// Static, so it is shared across scenes; it stays null until this component's Start has run.
	/// </summary>
	public static string ResourcesFolder { get; private set; }

	#endregion

	#region Unity Lifecycle

	private void Start()
	{
		// Heights are tested in order: up to 520, up to 1200, then 2000 and above; everything from
		// 1201 to 1999 falls to iPad. For example, a height of 1536 fails the first three tests
		// and gets the iPad folder.
		if (Screen.height <= 520) {
			size = FontsSize.iPhone3gs;
		} else if (Screen.height <= 1200) {
			size = FontsSize.iPhone4;
		} else if (Screen.height >= 2000) {
			size = FontsSize.ipadAir;
		} else {
			size = FontsSize.iPad;
		}

		ResourcesFolder = GetFontsFolderName(size);
		// The path is folder/block, e.g. iPad/block; the as cast gives null if no asset is there
		// or it is not a Font.
		menuSkin.font = Resources.Load(string.Format("{0}/{1}", ResourcesFolder, "block")) as Font;
		inGameMenuSkin.font = Resources.Load(string.Format("{0}/{1}", ResourcesFolder, "block")) as Font;
		optionsMenuSkin.font = Resources.Load(string.Format("{0}/{1}", ResourcesFolder, "block")) as Font;
		// Unity's bool test on the instance is false when it is null or destroyed, so this block
		// is skipped in scenes without that controller.
		if (UIController.Instance) {
			UIController.Instance.deathScreenScoreFont = Resources.Load(string.Format("{0}/{1}", ResourcesFolder, "block")) as Font;
			UIController.Instance.deathScreenTextFont = Resources.Load(string.Format("{0}/{1}", ResourcesFolder, "block")) as Font;
			// Each chained lookup needs the named child under the controller; a missing child
			// makes FindChild return null, and the next call then throws.
			UIController.Instance.transform.FindChild("DeathScreen").GetComponent<MenuScreen>().header.font = Resources.Load(string.Format("{0}/{1}", ResourcesFolder, "block")) as Font;
			UIController.Instance.transform.FindChild("Pause").GetComponent<MenuScreen>().header.font = Resources.Load(string.Format("{0}/{1}", ResourcesFolder, "block")) as Font;
			UIController.Instance.transform.FindChild("InGame").FindChild("ScoreText").GetComponent<GUIText>().SetFont(Resources.Load(string.Format("{0}/{1}", ResourcesFolder, "block")) as Font);
			UIController.Instance.transform.FindChild("InGame").FindChild("MultiplierText").GetComponent<GUIText>().SetFont(Resources.Load(string.Format("{0}/{1}", ResourcesFolder, "block")) as Font);
			UIController.Instance.transform.FindChild("InGame").FindChild("BottlesText").GetComponent<GUIText>().SetFont(Resources.Load(string.Format("{0}/{1}", ResourcesFolder, "block")) as Font);
		}
		if (SelectModeSceneController.Instance) {
			SelectModeSceneController.Instance.mainMenu.header.font = Resources.Load(string.Format("{0}/{1}", ResourcesFolder, "block")) as Font;
			SelectModeSceneController.Instance.locationMenu.header.font = Resources.Load(string.Format("{0}/{1}", ResourcesFolder, "block")) as Font;
			SelectModeSceneController.Instance.optionsMenu.header.font = Resources.Load(string.Format("{0}/{1}", ResourcesFolder, "block")) as Font;
			SelectModeSceneController.Instance.statsMenu.header.font = Resources.Load(string.Format("{0}/{1}", ResourcesFolder, "block")) as Font;
			SelectModeSceneController.Instance.storeMenu.header.font = Resources.Load(string.Format("{0}/{1}", ResourcesFolder, "block")) as Font;
			SelectModeSceneController.Instance.bottlesMenu.header.font = Resources.Load(string.Format("{0}/{1}", ResourcesFolder, "block")) as Font;
			// These set fields on the menu components, so they only matter if those components
			// read them after this Start. Unity does not order Start across objects, and
			// BottlesMenuController copies buttonNameFont into its rows in its own Start.
			SelectModeSceneController.Instance.storeMenu.GetComponent<StoreMenuController>().bottlesFont = Resources.Load(string.Format("{0}/{1}", ResourcesFolder, "block")) as Font;
			SelectModeSceneController.Instance.storeMenu.GetComponent<StoreMenuController>().buttonNameFont = Resources.Load(string.Format("{0}/{1}", ResourcesFolder, "block")) as Font;
			SelectModeSceneController.Instance.storeMenu.GetComponent<StoreMenuController>().descriptionFont = Resources.Load(string.Format("{0}/{1}", ResourcesFolder, "block")) as Font;
			SelectModeSceneController.Instance.bottlesMenu.GetComponent<BottlesMenuController>().buttonNameFont = Resources.Load(string.Format("{0}/{1}", ResourcesFolder, "block")) as Font;
			SelectModeSceneController.Instance.bottlesMenu.GetComponent<BottlesMenuController>().buttonsInfo.priceFont = Resources.Load(string.Format("{0}/{1}", ResourcesFolder, "block")) as Font;
		}
	}

	#endregion

	#region Class Methods

	/// <summary>
	/// Maps each size class to its folder name under Resources; every enum value has its own case.
	/// </summary>
	private string GetFontsFolderName(FontsSize size)
	{
		switch (size) {
			case FontsSize.iPad:
				return "iPad";
			case FontsSize.iPhone3gs:
				return "iPhone_3gs";
			case FontsSize.iPhone4:
				return "iPhone_4";
			case FontsSize.ipadAir:
				return "ipadAir";
		}

		return null;
	}

	#endregion

	#region Variables

	private FontsSize size;

	public GUISkin menuSkin;
	public GUISkin inGameMenuSkin;
	public GUISkin optionsMenuSkin;
	public Font rightFont;

	#endregion

	// Update is called once per frame
	private void Update()
	{
	}
}
