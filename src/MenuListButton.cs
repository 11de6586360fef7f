using System;
using System.Collections.Generic;
using System.Linq;

using UnityEngine;

public abstract class MenuListButton
{
    public string Id { get; set; }
    public string Name { get; set; }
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

    public void SetChecked(MenuListButton button)
    {
        bool flag = button.IsChecked;
        if (button.IsBought)
        {
            button.IsChecked = false;
        }
        else
        {
            button.IsChecked = !flag;
        }
    }

    public void SetSelected(MenuListButton button)
    {
        button.IsSelected = button.IsBought;
    }

    private MenuListButton GetButtonById(string id)
    {
        return Enumerable.First<MenuListButton>(Enumerable.Where<MenuListButton>(this.Buttons, (button => button.Id == id)));
    }

    public List<MenuListButton> GetButtonsById(List<string> ids)
    {
        return Enumerable.ToList<MenuListButton>(Enumerable.Select<string, MenuListButton>(ids, (id => GetButtonById(id))));
    }

    public List<MenuListButton> GetNonBoughtButtonsById(List<string> ids)
    {
        return Enumerable.ToList<MenuListButton>(Enumerable.Where<MenuListButton>(this.GetButtonsById(ids), (button => !button.IsBought)));
    }

    [Serializable]
    public class ButtonInfo
    {
        public Rect backgroundRect;
        public Rect nameRect;
    }
}
