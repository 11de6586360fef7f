/*
 * Builds and runs the fuel-cell store screen. Start registers DisplayContent with the sibling
 * MenuScreen's non-scrolling GUI callback, creates the static list of rows, copies the inspector
 * skins, fonts and layout onto each row and subscribes to its click event. Each GUI pass draws the
 * paid packs inside a group, while OnGUI adds a banner and a Back button. A row tap is routed by
 * type: in-app rows go to BuyBottles with their product id, and social rows go to a per-id handler
 * that credits fuel cells through StatsController and records the row as bought in PlayerPrefs.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class BottlesMenuController : MonoBehaviour
{

	#region Nested Types

	public enum BottlesButtonType
	{
		InAppPurchase,
		SocialPromotion,
	}
	/// <summary>
	/// Layout for one store row. It extends the base button layout with rects for the icon, the
	/// count, the price and the Buy button, all passed through Tools.ScaledRect with the row's
	/// padding added to y.
	/// </summary>
	[System.Serializable]
	public class BottlesButtonInfo : MenuListButton.ButtonInfo
	{

		public Rect iconRect;
		public Rect bottlesRect;
		public Rect priceRect;
		public Font priceFont;
		public Rect iconPadding;
		public Rect buyButtonRect;

	}
	/// <summary>
	/// A store row. A single static container instance holds every row in its Buttons list and is
	/// used to uncheck rows and look them up by id.
	/// </summary>
	private class BottlesButton : MenuListButton
	{
		#region Instance Inherited Properties

		public static BottlesButton Instance;

		#endregion

		#region Instance Properties

		public bool IsFree { get; set; }

		public int BottlesCount { get; set; }

		public float Price { get; set; }

		public Texture2D Icon { get; set; }

		public BottlesButtonType ButtonType { get; set; }

		public string InAppPurchaseId { get; set; }

		public GUISkin InGameSkin { get; set; }
		public GUISkin OptionsSkin { get; set; }

		#endregion

		#region Class Methods

		/// <summary>
		/// Replaces the static container with five paid packs and five social rows, so a second
		/// call discards the earlier rows and their event subscriptions. Paid rows always start
		/// unbought. For social rows, PlayerPrefs.GetInt returns 0 for a missing key, which
		/// Convert.ToBoolean turns into false, so a row counts as bought only after
		/// MarkButtonAsBought has stored 1 under the same id-plus-IsBought key.
		/// </summary>
		public static void InitButtons()
		{
			Instance = new BottlesButton() { Buttons = new List<MenuListButton>()  
			{        
				// In-App Purchases
				new BottlesButton() { 
					Id = UpgradeEverythingButtonId,
					Name = "Get " + UpgradeEverythingBottlesQuantity + " fuel cells",
					BottlesCount = UpgradeEverythingBottlesQuantity,
					IsBought = false,
					Price = 0.99f,
					ButtonType = BottlesButtonType.InAppPurchase,
					InAppPurchaseId = UpgradeEverythingInAppPurchaseId,
				},  
				new BottlesButton() { 
					Id = UpgradeEverythingButtonId1,
					Name = "Get " + UpgradeEverythingBottlesQuantity1 + " fuel cells",
					BottlesCount = UpgradeEverythingBottlesQuantity1,
					IsBought = false,
					Price = 4.99f,
					ButtonType = BottlesButtonType.InAppPurchase,
					InAppPurchaseId = UpgradeEverythingInAppPurchaseId1,
				}, 
				new BottlesButton() { 
					Id = UpgradeEverythingButtonId2,
					Name = "Get " + UpgradeEverythingBottlesQuantity2 + " fuel cells",
					BottlesCount = UpgradeEverythingBottlesQuantity2,
					IsBought = false,
					Price = 19.99f,
					ButtonType = BottlesButtonType.InAppPurchase,
					InAppPurchaseId = UpgradeEverythingInAppPurchaseId2,
				}, 
				new BottlesButton() { 
					Id = UpgradeEverythingButtonId3,
					Name = "Get " + UpgradeEverythingBottlesQuantity3 + " fuel cells",
					BottlesCount = UpgradeEverythingBottlesQuantity3,
					IsBought = false,
					Price = 49.99f,
					ButtonType = BottlesButtonType.InAppPurchase,
					InAppPurchaseId = UpgradeEverythingInAppPurchaseId3,
				},  
				new BottlesButton() { 
					Id = UpgradeEverythingButtonId4,
					Name = "Get " + UpgradeEverythingBottlesQuantity4 + " fuel cells",
					BottlesCount = UpgradeEverythingBottlesQuantity4,
					IsBought = false,
					Price = 99.99f,
					ButtonType = BottlesButtonType.InAppPurchase,
					InAppPurchaseId = UpgradeEverythingInAppPurchaseId4,
				}, 

				// Social network buttons
				new BottlesButton() { 
					Id = ShareOnFacebookButtonId,
					Name = "Share Gangnam Run",
					BottlesCount = ShareOnFacebookBottlesQuantity,
					IsBought = Convert.ToBoolean(PlayerPrefs.GetInt("ShareOnFacebookIsBought")),
					Icon = Resources.Load("facebook-share") as Texture2D,
					ButtonType = BottlesButtonType.SocialPromotion
				},
				new BottlesButton() {  
					Id = ShareOnTwitterButtonId,
					Name = "Tweet Gangnam Run",
					BottlesCount = ShareOnTwitterBottlesQuantity,
					IsBought = Convert.ToBoolean(PlayerPrefs.GetInt("ShareOnTwitterIsBought")),
					Icon = Resources.Load("twitter-share") as Texture2D,
					ButtonType = BottlesButtonType.SocialPromotion
				},
				new BottlesButton() { 
					Id = LikeOnFacebookButtonId,
					Name = "Like On Facebook",
					IsBought = Convert.ToBoolean(PlayerPrefs.GetInt("LikeOnFacebookIsBought")),
					BottlesCount = LikeOnFacebookBottlesQuantity,
					Icon = Resources.Load("facebook-like") as Texture2D,
					ButtonType = BottlesButtonType.SocialPromotion
				},
				new BottlesButton() { 
					Id = FollowOnTwitterButtonId,
					Name = "Follow On Twitter",
					IsBought = Convert.ToBoolean(PlayerPrefs.GetInt("FollowOnTwitterIsBought")),
					BottlesCount = FollowOnTwitterBottlesQuantity,
					Icon = Resources.Load("twitter-follow") as Texture2D,
					ButtonType = BottlesButtonType.SocialPromotion
				},
				new BottlesButton() { 
					Id = SubscribeOnYoutubeButtonId,
					Name = "Subscribe On YouTube",
					IsBought = Convert.ToBoolean(PlayerPrefs.GetInt("SubscribeOnYoutubeIsBought")),
					BottlesCount = SubscribeOnYoutubeBottlesQuantity,
					Icon = Resources.Load("youtube-subscribe") as Texture2D,
					ButtonType = BottlesButtonType.SocialPromotion
				},
			}};
		}

		/// <summary>
		/// Draws one row shifted down by padding: the Buy button, the full-row background, the
		/// optional icon, then the name, count and price labels. IMGUI draws in call order, so the
		/// labels land on top of the background.
		/// </summary>
		public override void DisplayButton(float padding, bool handleTap)
		{
			GUI.skin = MenuSkin;
			BottlesButtonInfo currentInfo = (BottlesButtonInfo)Info;

			// A copy of the options skin's button style, so the font and top padding set here
			// leave the shared skin unchanged.
			var buyButtonStyle = new GUIStyle(OptionsSkin.button);
			buyButtonStyle.font = ButtonNameFont;
			buyButtonStyle.padding.top = 2;
			// It is drawn before the row background, so inside its rect IMGUI lets this control
			// take the tap first.
			if (GUI.Button(Tools.ScaledRect(currentInfo.buyButtonRect.x, currentInfo.buyButtonRect.y + padding, currentInfo.buyButtonRect.width, currentInfo.buyButtonRect.height), "Buy", buyButtonStyle))
			{
				Debug.Log("Buy button '" + Name + "' clicked");
			}

			var backgroundStyle = new GUIStyle();
			backgroundStyle.normal.background = ButtonBackground;
			// A tap anywhere else on the row checks this row and raises BottlesButtonClicked, but
			// only when handleTap is true; with it false, the row is drawn and ignores taps.
			if (AudioController.ButtonSound(Tools.ScaledRect(currentInfo.backgroundRect.x, currentInfo.backgroundRect.y + padding, currentInfo.backgroundRect.width, currentInfo.backgroundRect.height, true), string.Empty, backgroundStyle))
			{
				if (handleTap)
				{
					Instance.UncheckAll();
					SetChecked(this);
					if (BottlesButtonClicked != null)
					{
						BottlesButtonClicked(this);
					}
				}
			}

			// Only social rows load an icon; paid rows skip this step, and their name is not
			// shifted.
			if (Icon != null)
			{
				var iconStyle = new GUIStyle();
				iconStyle.normal.background = Icon;
				AudioController.ButtonSound(Tools.ScaledRect(currentInfo.iconRect.x, currentInfo.iconRect.y + padding, currentInfo.iconRect.width, currentInfo.iconRect.height), string.Empty, iconStyle);
			}

			// Only heights of 2000 and above get size 60, and every other height gets 30; e.g.
			// 2048 gives 60 and 1536 gives 30.
			var fontSize = 0;
			if (Screen.height <= 520)
			{
				fontSize = 30;
			}
			else if (Screen.height <= 1200)
			{
				fontSize = 30;
			}
			else if (Screen.height >= 2000)
			{
				fontSize = 60;
			}
			else
			{
				fontSize = 30;
			}

			var nameStyle = new GUIStyle();
			nameStyle.font = ButtonNameFont;
			nameStyle.fontSize = fontSize;
			nameStyle.alignment = TextAnchor.MiddleLeft;
			nameStyle.normal.textColor = new Color(1, 1, 1);
			// With an icon, the name moves right by iconPadding.width plus iconRect.width before
			// scaling; e.g. nameRect.x 20, padding 10 and icon 60 give 90.
			GUI.Label(Tools.ScaledRect(currentInfo.nameRect.x + (Icon != null ? currentInfo.iconPadding.width + currentInfo.iconRect.width : 0), currentInfo.nameRect.y + padding, currentInfo.nameRect.width, currentInfo.nameRect.height), Name, nameStyle);

			var bottlesStyle = new GUIStyle();
			bottlesStyle.font = InGameSkin.font;
			bottlesStyle.alignment = TextAnchor.MiddleRight;
			// A bought row shows its count in a dark blue-green instead of white.
			bottlesStyle.normal.textColor = !IsBought ? new Color(1, 1, 1) : new Color(0.04f, 0.25f, 0.25f);
			// N0 prints the count with no decimals and the current culture's group separator, e.g.
			// 45000 as 45,000 under an English culture.
			GUI.Label(Tools.ScaledRect(currentInfo.bottlesRect.x, currentInfo.bottlesRect.y + padding, currentInfo.bottlesRect.width, currentInfo.bottlesRect.height), string.Format("{0:N0}", BottlesCount), bottlesStyle);

			var priceStyle = new GUIStyle();
			priceStyle.font = currentInfo.priceFont;
			priceStyle.alignment = TextAnchor.MiddleRight;
			priceStyle.normal.textColor = new Color(1, 1, 1);
			// Two decimals after a literal dollar sign, e.g. 4.99 shows as $4.99; social rows show
			// $0.00 because their Price stays 0.
			GUI.Label(Tools.ScaledRect(currentInfo.priceRect.x, currentInfo.priceRect.y + padding, currentInfo.priceRect.width, currentInfo.priceRect.height), string.Format("${0:0.00}", Price), priceStyle);
		}
		#endregion

		#region Events

		/// <summary>
		/// Raised from DisplayButton on a handled row tap; the store controller subscribes once per
		/// row in Start.
		/// </summary>
		public event BottlesButtonEventsHandler BottlesButtonClicked;
		public delegate void BottlesButtonEventsHandler(BottlesButton button);

		#endregion
	}

	#endregion

	#region Class Constants

	/// <summary>
	/// Each paid pack pairs a row id, a store product id and the fuel cells shown on the row: 0.99
	/// for 7500, 4.99 for 45000, 19.99 for 180000, 49.99 for 500000 and 99.99 for 1200000.
	/// </summary>
	private const string UpgradeEverythingButtonId = "UpgradeEverything";
	private static string UpgradeEverythingInAppPurchaseId = "com.mazerunner.7500";
	private const int UpgradeEverythingBottlesQuantity = 7500;

	private const string UpgradeEverythingButtonId1 = "UpgradeEverything1";
	private static string UpgradeEverythingInAppPurchaseId1 = "com.mazerunner.45000";
	private const int UpgradeEverythingBottlesQuantity1 = 45000;

	private const string UpgradeEverythingButtonId2 = "UpgradeEverything2";
	private static string UpgradeEverythingInAppPurchaseId2 = "com.mazerunner.180000";
	private const int UpgradeEverythingBottlesQuantity2 = 180000;

	private const string UpgradeEverythingButtonId3 = "UpgradeEverything3";
	private static string UpgradeEverythingInAppPurchaseId3 = "com.mazerunner.500000";
	private const int UpgradeEverythingBottlesQuantity3 = 500000;

	private const string UpgradeEverythingButtonId4 = "UpgradeEverything4";
	private static string UpgradeEverythingInAppPurchaseId4 = "com.mazerunner.1200000";
	private const int UpgradeEverythingBottlesQuantity4 = 1200000;

	private const string RemoveAddsID = "com.mazerunner.removeadds";

	/// <summary>
	/// Fuel cells credited by each social action. Each id also starts the PlayerPrefs key for that
	/// row's bought flag.
	/// </summary>
	private const string ShareOnFacebookButtonId = "ShareOnFacebook";
	private const int ShareOnFacebookBottlesQuantity = 500;

	private const string ShareOnTwitterButtonId = "ShareOnTwitter";
	private const int ShareOnTwitterBottlesQuantity = 500;

	private const string LikeOnFacebookButtonId = "LikeOnFacebook";
	private const int LikeOnFacebookBottlesQuantity = 1000;

	private const string FollowOnTwitterButtonId = "FollowOnTwitter";
	private const int FollowOnTwitterBottlesQuantity = 1000;

	private const string SubscribeOnYoutubeButtonId = "SubscribeOnYoutube";
	private const int SubscribeOnYoutubeBottlesQuantity = 1000;

	private const string ReviewInAppStoreButtonId = "ReviewInAppStore";
	private const int ReviewInAppStoreBottlesQuantity = 500;

	/// <summary>
	/// Appended after a button id to form its PlayerPrefs key, e.g. LikeOnFacebookIsBought.
	/// </summary>
	private const string IsBoughtPlayerPrefsPrefix = "IsBought";
	private static readonly string[] InAppPurchaseIds = { RemoveAddsID, 
	UpgradeEverythingInAppPurchaseId,
	UpgradeEverythingInAppPurchaseId1,
	UpgradeEverythingInAppPurchaseId2,
	UpgradeEverythingInAppPurchaseId3,
	UpgradeEverythingInAppPurchaseId4};

	#endregion

	#region Class Fields

	private static Dictionary<string, int> ap;

	#endregion

	#region Class Methods

	private static bool IsIpad()
	{
		return false;
	}

	#endregion

	#region Variables

	public GUISkin menuSkin;
	public GUISkin optionsSkin;
	public GUISkin inGameSkin;
	public Texture2D buttonBackground;
	public BottlesButtonInfo buttonsInfo;
	public Font buttonNameFont;
	public MenuScreen.ButtonsSeriesInfo seriesInfo;
	public Rect backButtonRect;
	public Rect bannerRect;
	public GUIStyle customGUIStyle;

	#endregion

	// Use this for initialization
	private void Start()
	{
		// DisplayContent forwards the callback's handleTap to the rows, so the MenuScreen decides
		// when taps count.
		GetComponent<MenuScreen>().OnNonScrollViewGUI += DisplayContent;

		// The rows must exist before the loop below. The skins and buttonNameFont are copied onto
		// the rows only here, so a later change to those fields, such as a font set by
		// FontsController after this Start, does not reach the rows.
		BottlesButton.InitButtons();
		foreach (BottlesButton button in BottlesButton.Instance.Buttons)
		{
			button.ButtonBackground = buttonBackground;
			button.MenuSkin = menuSkin;
			button.Info = buttonsInfo;
			button.CheckedInfo = buttonsInfo;
			button.OptionsSkin = optionsSkin;
			button.InGameSkin = inGameSkin;
			button.ButtonNameFont = buttonNameFont;
			// One subscription per row made by InitButtons; this loop is the only place that
			// subscribes.
			button.BottlesButtonClicked += OnBottlesButtonClicked;
		}

	}
	private void OnEnable()
	{
	}
	private void OnDisable()
	{
	}

	// Update is called once per frame
	private void Update()
	{
	}

	private void DisplayContent(bool handleTap)
	{
		float buttonsPadding = Tools.ScaleScalar(80);
		// The group starts 80 units down, scaled by Tools.ScaleScalar, and the rows inside it are
		// placed relative to its top-left corner.
		GUI.BeginGroup(new Rect(0, buttonsPadding, Screen.width, Screen.height));
		// Only the five paid ids are passed to GetNonBoughtButtonsById and drawn under the Paid
		// fuel cells header; the social rows are not drawn here.
		buttonsPadding += GetComponent<MenuScreen>().DisplayButtonsSeries("Paid fuel cells", BottlesButton.Instance.GetNonBoughtButtonsById(new List<string>() { 
			UpgradeEverythingButtonId, 
			UpgradeEverythingButtonId1, 
			UpgradeEverythingButtonId2, 
			UpgradeEverythingButtonId3, 
			UpgradeEverythingButtonId4 }), seriesInfo, handleTap);

		GUI.EndGroup();
	}

	private void OnGUI()
	{
		GUI.skin = menuSkin;

		// The banner acts as a buy button for the first pack's product id.
		if (AudioController.ButtonSound(Tools.ScaleRect(bannerRect), string.Empty, customGUIStyle))
		{
			BuyBottles(UpgradeEverythingInAppPurchaseId);
		}

		// Back clears any checked row before switching the scene controller to the store menu.
		if (AudioController.ButtonSound(Tools.ScaleRect(backButtonRect, true, false), "Back"))
		{
			BottlesButton.Instance.UncheckAll();
			SelectModeSceneController.Instance.SetUiType(SelectModeSceneController.UIType.StoreMenu);
		}
	}

	private void OnBottlesButtonClicked(BottlesButton button)
	{
		// In-app rows go straight to BuyBottles. Social rows are dispatched by Id, and an id with
		// no case does nothing.
		switch (button.ButtonType)
		{
			case BottlesButtonType.InAppPurchase:
				BuyBottles(button.InAppPurchaseId);
				break;
			case BottlesButtonType.SocialPromotion:
				switch (button.Id)
				{
					case ShareOnFacebookButtonId:
						ShareOnFacebook();
						break;
					case ShareOnTwitterButtonId:
						ShareOnTwitter();
						break;
					case LikeOnFacebookButtonId:
						LikeOnFacebook();
						break;
					case FollowOnTwitterButtonId:
						FollowOnTwitter();
						break;
					case SubscribeOnYoutubeButtonId:
						SubscribeOnYoutube();
						break;
					case ReviewInAppStoreButtonId:
						ReviewInAppStore();
						break;
				}
				break;
		}
	}

	private void BuyBottles(string prod_id)
	{
		InAppStore.PurchaseProduct(prod_id, productId =>
		{
			foreach (BottlesButton button in BottlesButton.Instance.Buttons)
			{
				if (button.InAppPurchaseId == productId)
				{
					AddBottlesToTotalBottlesCount(button.BottlesCount);
				}
			}
		});
	}

	private static void ShareOnFacebook()
	{
	}

	private static void ShareOnTwitter()
	{
	}

	/// <summary>
	/// The reward is credited first and the row is marked bought after, so the flag is saved only
	/// once StatsController.BuyBottleOnStore has returned.
	/// </summary>
	private static void LikeOnFacebook()
	{
		AddBottlesToTotalBottlesCount(LikeOnFacebookBottlesQuantity);
		MarkButtonAsBought(LikeOnFacebookButtonId);
	}

	private static void FollowOnTwitter()
	{
		AddBottlesToTotalBottlesCount(FollowOnTwitterBottlesQuantity);
		MarkButtonAsBought(FollowOnTwitterButtonId);
	}

	private static void SubscribeOnYoutube()
	{
		AddBottlesToTotalBottlesCount(SubscribeOnYoutubeBottlesQuantity);
		MarkButtonAsBought(SubscribeOnYoutubeButtonId);
	}

	private static void ReviewInAppStore()
	{
		AddBottlesToTotalBottlesCount(ReviewInAppStoreBottlesQuantity);
		MarkButtonAsBought(ReviewInAppStoreButtonId);
	}

	/// <summary>
	/// StatsController.Instance must exist when a reward is granted.
	/// </summary>
	private static void AddBottlesToTotalBottlesCount(int addBottleCount)
	{
		StatsController.Instance.BuyBottleOnStore(addBottleCount);
	}

	/// <summary>
	/// Every row whose Id matches is flagged, and 1 is stored under id plus IsBought so that
	/// InitButtons reads it back as true on the next build. PlayerPrefs keeps writes in memory
	/// until Unity saves them, for example on quit or on PlayerPrefs.Save.
	/// </summary>
	private static void MarkButtonAsBought(string buttonId)
	{
		foreach (BottlesButton button in BottlesButton.Instance.Buttons)
		{
			if (button.Id == buttonId)
			{
				Debug.Log(button.Id);
				button.IsBought = true;
				PlayerPrefs.SetInt(button.Id + IsBoughtPlayerPrefsPrefix, 1);
			}
		}
	}
}
