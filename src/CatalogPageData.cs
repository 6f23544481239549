/*
 * Editor asset describing one catalog page: its section, category, tag and grid layout values,
 * plus flags derived from the section name. HasNewChildren walks the valid avatar items of the
 * category, marks ones the player has newly reached as New, and reports whether any of them is
 * New.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu]
public class CatalogPageData : ScriptableObject
{
    [SerializeField] private string m_section;

    public string section { get { return m_section; } }

    [SerializeField] private string m_category;

    public string category { get { return m_category; } }

    [SerializeField] private string m_tag;

    public string tag { get { return m_tag; } }

    [SerializeField] private int m_columns;

    public int columns { get { return m_columns; } }

    [SerializeField] private Vector2 m_sizeRatio;

    public Vector2 sizeRatio { get { return m_sizeRatio; } }

    [SerializeField] private Vector2 m_spacing;

    public Vector2 spacing { get { return m_spacing; } }

    public bool isAvatar { get => section == Quirk.Catalog.Avatar.section; }
    public bool isDye    { get => section == Quirk.Catalog.Dye.section; }
    public bool isNew    { get => section == "New"; }

    public bool HasNewChildren()
    {
        // With no CatalogManager present, the page reports no new children.
        if (CatalogManager.instance == null) return false;
        List<CatalogItemData> avatarDatas = CatalogManager.instance.GetValidAvatarItems(category);
        for (int i = 0; i < avatarDatas.Count; i++)
        {
            string name = CatalogItemDisplay.avatarPrefix + avatarDatas[i].id;
            int playerLevel = ForceFactorManager.instance.PlayerLevel;
            // For example, at player level 5 an unvisited item with unlockLevel 3 becomes New.
            // Items with unlock level 1, or any item while the player is at level 1, are never
            // marked here.
            if (NewAlertManager.GetState(name) != NewAlertState.Visited && playerLevel > 1 && avatarDatas[i].unlockLevel > 1
                && playerLevel >= avatarDatas[i].unlockLevel)
            {
                NewAlertManager.SetState(name, NewAlertState.New);
            }
            // Returns at the first New item, so later items in the list are neither checked nor
            // marked during this call.
            if (NewAlertManager.GetState(CatalogItemDisplay.avatarPrefix + avatarDatas[i].id) == NewAlertState.New) return true;
        }
        return false;
    }
}
