/*
 * Base class for a menu entry that also holds a list of entries, Buttons, which subclasses fill
 * and draw through DisplayButton. Each entry carries purchase, check and selection flags. The
 * helper methods keep bought entries from being checked, let only bought entries be selected, and
 * look entries up by Id.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using UnityEngine;

public abstract class MenuListButton
{
    public string Id { get; set; }
    public string Name { get; set; }
    /// <summary>
    /// Can change only inside this class, through SetChecked and UncheckAll.
    /// </summary>
    public bool IsChecked { get; private set; }
    public bool IsBought { get; set; }
    public bool IsSelected { get; set; }

    public string Description { get; protected set; }

    public Texture2D ButtonBackground { get; set; }
    public GUISkin MenuSkin { get; set; }
    public ButtonInfo Info { get; set; }
    public ButtonInfo CheckedInfo { get; set; }
    public Font ButtonNameFont { get; set; }

    public List<MenuListButton> Buttons { get; protected set; }

    public abstract void DisplayButton(float padding, bool handleTap);

    public void UncheckAll()
    {
        foreach (MenuListButton button in this.Buttons)
        {
            button.IsChecked = false;
        }
    }

    public void UnselectAll()
    {
        foreach (MenuListButton button in this.Buttons)
        {
            button.IsSelected = false;
        }
    }

    /// <summary>
    /// Toggles an unbought button and forces a bought one to false. An unbought button goes
    /// unchecked, checked, unchecked on successive calls, while a bought one stays unchecked.
    /// </summary>
    public void SetChecked(MenuListButton button)
    {
        if (button.IsBought)
        {
            button.IsChecked = false;
        }
        else
        {
            button.IsChecked = !button.IsChecked;
        }
    }

    public void SetSelected(MenuListButton button)
    {
        button.IsSelected = button.IsBought;
    }

    /// <summary>
    /// First throws InvalidOperationException when no button has the id; when ids repeat, the
    /// earliest match in Buttons wins.
    /// </summary>
    private MenuListButton GetButtonById(string id)
    {
        return this.Buttons.Where(button => button.Id == id).First();
    }

    /// <summary>
    /// Results follow the order of ids, and a repeated id yields the same button twice.
    /// </summary>
    public List<MenuListButton> GetButtonsById(List<string> ids)
    {
        return ids.Select(id => GetButtonById(id)).ToList();
    }

    public List<MenuListButton> GetNonBoughtButtonsById(List<string> ids)
    {
        return this.GetButtonsById(ids).Where(button => !button.IsBought).ToList();
    }

    /// <summary>
    /// Serializable so that Unity can store and edit these rects wherever ButtonInfo appears in
    /// serialized fields.
    /// </summary>
    [Serializable]
    public class ButtonInfo
    {
        public Rect backgroundRect;
        public Rect nameRect;
    }
}
