/*
 * Shows a blocks-destroyed counter on the HUD when the rampage mini-game reports that the local
 * player destroyed a block. OnEnable subscribes to MiniGame.Rampage.onBlockDestroyed. Each event
 * runs RegisterRampageBlocksDestroyeHit, then RegisterRampageHit, ExecuteHit and SetData, which
 * fills the labels, shows the element and starts the AccumulatorCounter. Awake resets the counter
 * animation and hides the label, and Start then deactivates the object, so it stays hidden until a
 * hit arrives.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using BellaRenEx.UI;
using BellaRenEx;

[RequireComponent(typeof(AccumulatorCounter))]
public class AccumulatorRampageElement : BellaRenUIBaseBehaviour
{
    #region Fields
    [SerializeField]
    protected TextMeshProUGUI blocksDestroyedValueHitLabel = null;

    [SerializeField]
    protected TextMeshProUGUI blocksDestroyedHitLabel = null;

    [SerializeField]
    protected CanvasGroup blocksDestroyedCanvasGroup = null;

    /// <summary>
    /// Holds the data last passed to SetData and is overwritten on every hit.
    /// </summary>
    AccumulatorRampageData accumulatorRampageData = null;

    public AccumulatorCounter BlocksDestroyedAccumulatorCounter => blocksDestroyedAccumulatorCounter;

    [SerializeField]
    AccumulatorCounter blocksDestroyedAccumulatorCounter = null;
    #endregion

    #region Methods

    protected override void Awake()
    {
        base.Awake();
        ResetAnimTRoutine();
        DisableAllLabels();
    }

    protected override void OnEnable()
    {
        base.OnEnable();
        // Unity runs Awake, OnEnable and Start in that order, so this subscription is made before
        // Start deactivates the object.
        EventEx.AddOnce<PlayerCharacter>(ref MiniGame.Rampage.onBlockDestroyed, RegisterRampageBlocksDestroyeHit);
    }

    protected override void Start()
    {
        base.Start();
        gameObject.SetActive(false);
    }

    protected void SetStatLabels(AccumulatorRampageData rampageData)
    {
        if (rampageData == null)
        {
            // A null entry clears both labels, because SetValueText and SetLabelText each receive
            // an empty string.
            SetBlocksDestroyedHitLabel("");
            return;
        }

        SetBlocksDestroyedHitLabel(rampageData.blocksDestroyed);
    }

    void EnableBlocksDestroyedHitLabel(bool enabled) => blocksDestroyedCanvasGroup.gameObject.SetActiveIfInactive(enabled);

    public void SetBlocksDestroyedHitLabel(string value)
    {
        SetValueText(ref blocksDestroyedValueHitLabel, value);
        SetLabelText(ref blocksDestroyedHitLabel, value);
    }

    /// <summary>
    /// Keeps the text up to and including the first newline. With no newline, IndexOf gives -1, so
    /// Substring(0, 0) yields an empty value. For "12\nBLOCKS" this sets "12\n".
    /// </summary>
    void SetValueText(ref TextMeshProUGUI text, string value)
    {
        string newValue = value.Substring(0, value.IndexOf("\n") + 1);
        text.SetText(newValue);
    }

    /// <summary>
    /// Keeps the text from the first newline onward, or the whole string when there is none. For
    /// "12\nBLOCKS" this sets "\nBLOCKS".
    /// </summary>
    void SetLabelText(ref TextMeshProUGUI text, string value)
    {
        int newLineIndex = value.IndexOf("\n");
        string newValue = newLineIndex < 0 ? value : value.Substring(newLineIndex);
        text.SetText(newValue);
    }

    public void DisableAllLabels()
    {
        EnableBlocksDestroyedHitLabel(false);
    }

    public void ResetAnimTRoutine() => BlocksDestroyedAccumulatorCounter?.ResetAnimTRoutine();

    void SetData(AccumulatorRampageData data)
    {
        accumulatorRampageData = data;

        switch (data.hitType)
        {
            case HitType.RampageBlocksDestroyed:
                EnableBlocksDestroyedHitLabel(true);
                SetBlocksDestroyedHitLabel(accumulatorRampageData.blocksDestroyed);
                // Activates the element through the HUD controller's reference, which brings back
                // the object that Start deactivated.
                HUDController.instance.AccumulatorRampageElement.gameObject.SetActive(true);
                BlocksDestroyedAccumulatorCounter.gameObject.SetActive(true);
                BlocksDestroyedAccumulatorCounter.StartAccumulatorCounter();
                break;
            default:

                SetStatLabels(null);

                break;
        }
    }

    void RegisterRampageHit(HitType hitType, PlayerCharacter playerCharacter)
    {
        // Hits by any character other than the local player are ignored.
        if (playerCharacter != PlayerCharacter.localInstance) return;

        ExecuteHit(new AccumulatorRampageData(hitType, playerCharacter));
    }
    void RegisterRampageBlocksDestroyeHit(PlayerCharacter playerCharacter)
    {
        RegisterRampageHit(HitType.RampageBlocksDestroyed, playerCharacter);
    }

    void ExecuteHit(AccumulatorRampageData data)
    {
        // Moves this transform to the first position among its siblings before the data is shown.
        transform.SetAsFirstSibling();
        SetData(data);
    }
    #endregion
}
