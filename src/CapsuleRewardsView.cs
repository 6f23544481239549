/*
 * Drives a capsule reward popup card that shows either a fragments reward for a gadget type or a
 * credits amount. Both Create methods look up a title and subtitle pair in a dictionary keyed by
 * GadgetType, built on first use, write them to the header texts, and toggle the fragments and
 * credits objects so only one of them is visible. The previousGadgetID field is state shared
 * between the two: repeated fragments calls for the same type return early, and the credits path
 * sets it to GadgetType.count. ShowCapsuleRewardPopupCard turns the whole card on or off and hides
 * both reward objects when closing.
 */
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UGenEx.DataTypes;
using UGenEx;
using Quirk;
using UnityEngine;
using UGenEx.UI;
using Loadout;

public class CapsuleRewardsView : MonoBehaviour
{
    #region singleton
    /// <summary>
    /// Cached instance, which stays null until the getter finds a CapsulePresentation to take it
    /// from.
    /// </summary>
    static CapsuleRewardsView m_instance = null;
    public static CapsuleRewardsView instance
    {
        get
        {
            // While nothing has been found, the lookup runs again on every access. The
            // null-conditional chain yields null if MobileScreenSpace or its CapsulePresentation
            // child is missing, and passing true includes inactive children.
            if (m_instance == null)
            {
                m_instance = MobileScreenSpace.instance?.GetComponentInChildren<CapsulePresentation>(true)?.CapsuleRewardsView;
            }
            return m_instance;
        }
    }
    #endregion
    #region Serialized Variables
    public CapsuleRewardData goldCapsuleRewardData = null;
    public CapsuleRewardData silverCapsuleRewardData = null;
    public CapsuleRewardData bronzeCapsuleRewardData = null;
    /// <summary>
    /// Built once, on first access, from the three serialized fields in bronze, silver, gold order.
    /// </summary>
    CapsuleRewardData[] allCapsuleRewardData = null;
    /// <summary>
    /// Used to get an array of all CapsuleRewardData created in the unity editor.
    /// </summary>
    public CapsuleRewardData[] AllCapsuleRewardData
    {
        get
        {
           
            // After the first access the array is kept, so later changes to the three public
            // fields are not reflected in it.
            if (allCapsuleRewardData == null)
            {                     
                allCapsuleRewardData = new CapsuleRewardData[] { bronzeCapsuleRewardData, silverCapsuleRewardData, goldCapsuleRewardData };
            }
            return allCapsuleRewardData;
        }
    }

    [SerializeField]
    string creditsRewardTitleName = "CREDITS";
    [SerializeField]
    string rocketLauncherRewardTitleName = "ROCKET LAUNCHER";
    [SerializeField]
    string potatoGunRewardTitleName = "POTATO GUN";
    [SerializeField]
    string zapGunRewardTitleName = "TOAST-A-LYZER";
    [SerializeField]
    string meleeRewardTitleName = "HAMMER";
    [SerializeField]
    string creditsRewardTypeName = "Currency";
    [SerializeField]
    string partsRewardTypeName = "Fragments";
    [SerializeField]
    TextMeshProUGUI rewardsHeaderText = null;
    [SerializeField]
    TextMeshProUGUI rewardsSubtitleText = null;
    [SerializeField]
    NumberToText creditsCurrencyRewardAmountText = null;
    [SerializeField]
    GameObject fragmentsRewardElement = null;

    [SerializeField]
    GameObject fragmentsRewardElementParent = null;
    [SerializeField]
    GameObject fragmentsGameObject = null;
    [SerializeField]
    GameObject creditsGameObject = null;
    #endregion

    #region Private Variables
    Dictionary<GadgetType, Tuple<string, string>> rewardsTitleTextDictionary = null; //dictionary containing reward titles and reward type names per gadget type
    public Dictionary<GadgetType, UGenEx.DataTypes.Tuple<string, string>> RewardsTitleTextDictionary
    {
        get
        {
            if(this.rewardsTitleTextDictionary == null)
            {
                SetupRewardsTitleTextDictionary();
            }
            return rewardsTitleTextDictionary;
        }
    }
    int previousGadgetID = -1;

    #endregion

    #region Private Methods
    /// <summary>
    /// Only called while the dictionary is null, so none of the Add calls meets an existing key.
    /// GadgetType.count serves as the credits key, and every real gadget shares the parts type name
    /// as its subtitle.
    /// </summary>
    private void SetupRewardsTitleTextDictionary()
    {
        this.rewardsTitleTextDictionary = new Dictionary<GadgetType, Tuple<string, string>>();
        this.rewardsTitleTextDictionary.Add(GadgetType.rocketLauncher, new Tuple<string, string>(this.rocketLauncherRewardTitleName, this.partsRewardTypeName));
        this.rewardsTitleTextDictionary.Add(GadgetType.potatoGun, new Tuple<string, string>(this.potatoGunRewardTitleName, this.partsRewardTypeName));
        this.rewardsTitleTextDictionary.Add(GadgetType.zapGun, new Tuple<string, string>(this.zapGunRewardTitleName, this.partsRewardTypeName));
        this.rewardsTitleTextDictionary.Add(GadgetType.melee, new Tuple<string, string>(this.meleeRewardTitleName, this.partsRewardTypeName));
        this.rewardsTitleTextDictionary.Add(GadgetType.count, new Tuple<string, string>(this.creditsRewardTitleName, this.creditsRewardTypeName));
    }

    private void UpdateRewardsTitleText(string titleText, string rewardTypeText)
    {
        // Only the header is upper-cased; for example, a title of "Hammer" shows as "HAMMER",
        // while the subtitle is shown as given.
        this.rewardsHeaderText.SetText(titleText.ToUpper());
        this.rewardsSubtitleText.SetText(rewardTypeText);
    }

    private Tuple<string,string> GetRewardsTitleNamesByGadgetType(GadgetType gadgetType)
    {
        // A type with no entry falls back to the title "Unknown" with an empty subtitle instead of
        // throwing.
        if(RewardsTitleTextDictionary.ContainsKey(gadgetType))
        {
            return  RewardsTitleTextDictionary[gadgetType];
        }
        return new Tuple<string, string>("Unknown","");
    }

    #region Child Destruction Methods

    private void DestroyChildrenOfFragmentsRewardElementParent()
    {      
        // The children are copied into a list first so that detaching them does not change the set
        // being iterated. SetParent(null) removes each child from the parent at once, because
        // Destroy only takes effect at the end of the frame.
        List<Transform> children = fragmentsRewardElementParent.transform.Cast<Transform>().ToList();
        foreach (var child in children)
        {
            child.SetParent(null);
            Destroy(child.gameObject);
        }
    }
    #endregion
    #region Activation/Deactivation Methods
    /// <summary>
    /// Sets both objects to the same state, whereas the two methods below set them to opposite
    /// states so that exactly one shows.
    /// </summary>
    private void ActivateCapsuleRewardsGameObject(bool isActive)
    {
        fragmentsGameObject?.SetActive(isActive);
        creditsGameObject?.SetActive(isActive);
    }
    private void ActivateCreditsGameObject(bool isActive)
    {
        fragmentsGameObject?.SetActive(!isActive);
        creditsGameObject?.SetActive(isActive);
    }
    private void ActivateFragmentsGameObject(bool isActive)
    {
        fragmentsGameObject?.SetActive(isActive);
        creditsGameObject?.SetActive(!isActive);
    }


    #endregion Active/Deactive
    #endregion

    #region Public Methods



    /// <summary>
    /// Creates a rewards card presentation for the specified gadget type/fragments.
    /// </summary>
    /// <param name="gadgetType">The gadget type related to the fragments that the rewards will be given for.</param>
    public void CreateFragmentsRewardsElements(GadgetType gadgetType)
    {
        // For example, two calls in a row with zapGun redraw only once. A credits call in between
        // sets the stored ID to count, so a following zapGun call draws again.
        if (previousGadgetID == (int)gadgetType) return;
        previousGadgetID = (int)gadgetType;
        Tuple<string, string> titleNames = GetRewardsTitleNamesByGadgetType(gadgetType);
        UpdateRewardsTitleText(titleNames.First, titleNames.Second);
        // Shows the fragments object and hides the credits object.
        ActivateFragmentsGameObject(true);
        switch (gadgetType)
        {
            case GadgetType.rocketLauncher:                
                break;
            case GadgetType.potatoGun:
                break;
            case GadgetType.zapGun:
                break;
            case GadgetType.melee:               
                break;
            case GadgetType.count:
                break;
            default:
                break;
        }
    }

    public void ResetCreditsCurrency()
    {
        creditsCurrencyRewardAmountText.enabled = false;
        creditsCurrencyRewardAmountText.Text.text = "";
        ///force a refresh of the credits amount text
        creditsCurrencyRewardAmountText.enabled = true;
    }

    /// <summary>
    /// Creates a rewards card presentation for a currency (credits only) reward.
    /// </summary>
    /// <param name="creditsAmount">The amount of credits.</param>
    public void CreateCreditsRewardsElements(int creditsAmount)
    {
        // After this, CreateFragmentsRewardsElements ignores GadgetType.count, the credits key,
        // until a different type is shown.
        previousGadgetID = (int)GadgetType.count;
        // Hides both objects and clears the old fragment elements first; the credits object is
        // switched on only after the new amount is set.
        ActivateCapsuleRewardsGameObject(false);
        DestroyChildrenOfFragmentsRewardElementParent();
        Tuple<string, string> titleNames = GetRewardsTitleNamesByGadgetType(GadgetType.count);
        UpdateRewardsTitleText(titleNames.First, titleNames.Second);
        creditsCurrencyRewardAmountText.TextNumberValue = creditsAmount;
        ActivateCreditsGameObject(true);
    }

    private Color GetRarityColor(int rarityID)
    {
        // Searches in bronze, silver, gold order, so if two entries share a rarity ID the first
        // one wins.
        var rewardData = AllCapsuleRewardData.Where(data => data.capsuleRewardRaritySettings.RarityID == rarityID).FirstElement();
        return rewardData.capsuleRewardRaritySettings.RarityColor;
    }

    /// <summary>
    /// Shows the popup card with the rewards presentation data.
    /// </summary>
    /// <param name="enabled">Enable or disable the popup card</param>
    public void ShowCapsuleRewardPopupCard(bool enabled)
    {
        // Deactivating this object hides the card. The reward objects are also switched off, so on
        // the next open neither shows until a Create call activates one.
        this.gameObject.SetActive(enabled);
        if (enabled == false)
        {
            ActivateCapsuleRewardsGameObject(enabled);
        }
    }
    #endregion

}
