/*
 * On every enable, the tutorial window hides its start-match modal and then resets and redraws the
 * level grid; the open and close helpers toggle the modal and return it.
 */
using UnityEngine;
using UnityEngine.UI;
using Sirenix.OdinInspector;
using TMPro;

public class TutorialIndexController : SingleWindow<TutorialIndexController>
{
    public TutorialScrollList gridView = default;
    public StartMatchModal startMatchModal = default;

    #region Converted Methods

    void ViewAndRefresh()
    {
        // The online flag is set to false before the forced refresh, so the redraw uses that
        // setting.
        gridView.ViewOnlineLevels(false);
        gridView.ForceRefresh();
    }

    #endregion

    #region Actions
    public StartMatchModal OpenStartMatchModal()
    {
        startMatchModal.gameObject.SetActive(true);
        return startMatchModal;
    }
    
    public StartMatchModal CloseStartMatchModal()
    {
        startMatchModal.gameObject.SetActive(false);
        return startMatchModal;
    }


    #endregion
    #region Callbacks
    
    protected override void OnEnable()
    {
        base.OnEnable();
        // Unity's object-to-bool check skips closing when the modal is unassigned or destroyed,
        // where CloseStartMatchModal would throw.
        if (startMatchModal)
        {
            CloseStartMatchModal();
        }

        ViewAndRefresh();
    }
    #endregion
}
