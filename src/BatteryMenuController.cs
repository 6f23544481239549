/*
 * Shows the battery recharge window, with remaining charges, a countdown and recharge purchases.
 * Each refresh asks the server for the player's token timers. SetTimers stores the remaining
 * charge count and converts the wait into a local Time.time deadline, then updates the text,
 * buttons and meters. Update ticks once a second and requests new timers when the deadline passes.
 * A purchase opens the confirmation controller; DoRecharge resets the timer on the server, reloads
 * the player record and refreshes the timers.
 */
using System.Collections;
using BellaRenEx.TRoutines;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class BatteryMenuController : SingleWindow<BatteryMenuController>
{
	[SerializeField] private BatteryView					batteryView				= null;
	[SerializeField] private TextMeshProUGUI				upperText				= null;
	[SerializeField] private TextMeshProUGUI				lowerText				= null;
	[SerializeField] private TextMeshProUGUI				chargeTimer				= null;
	[SerializeField] private	 CanvasGroup					textGroup				= null;
	[SerializeField] private	 CanvasGroup					chargeGroup				= null;
	[SerializeField] private	 BatteryConfirmationController	confirmPurchase			= null;
	[SerializeField] private	 GameObject						partialRechargeButton	= null;
	[SerializeField] private	 GameObject						fullRechargeButton		= null;
	[SerializeField] private	 BatteryMeterController			batteryMeterController	= null;

	/// <summary>
	/// Prices in crystals. RechargePartial and RechargeFull check the balance against them, and
	/// send the player to the crystal shop instead when it falls short.
	/// </summary>
	public	const	int		rechargePricePartial	 = 30;
	public	const int		rechargePriceFull		 = 110;
	/// <summary>
	/// At or above this count the battery is full: the countdown stops, DoRecharge refuses, and the
	/// full-battery text replaces the charge buttons.
	/// </summary>
	private	const	int		maxBatteryCharges		 = 4;

	private BellaRenEx.TRoutines.TRoutine	refreshTimersTRoutine	= BellaRenEx.TRoutines.TRoutine.Null;
	/// <summary>
	/// Absolute deadline in Time.time seconds. float.MaxValue means no known deadline, so the
	/// countdown never triggers a refresh.
	/// </summary>
	private	float		timeToNextRecharge		= 0f;
	/// <summary>
	/// Seconds since the last countdown tick. OnEnable sets it to 1 so the first Update after
	/// enabling ticks at once.
	/// </summary>
	private	float		counter					= 0f;
	private	int			chargesLeft				= 0;
	private	BellaRenEx.TRoutines.TRoutine	chargeBatteryTRoutine	= BellaRenEx.TRoutines.TRoutine.Null;

	protected override void Awake ()
	{
		base.Awake();
		chargeTimer.SetText("");
	}

	public override void Push(bool isModal = false)
	{
		base.Push(isModal);
		ResetBatteryMeters();
		PersistantSingletonMonobehaviour<TopBar>.instance.Set(TopBarConfiguration.CreditsCrystals, this);
	}

	public override void Pop()
	{
		base.Pop();

		// When charges remain and no other window is on the stack, closing this window opens the
		// vending machine menu.
		if(chargesLeft > 0)
		{
			if(WindowManager.stack.Count == 0)
				SingleWindow<VendingMachineMenu>.instance?.Push();
		}
	}

	public void RechargePartial()
	{
		int crystals = LoginManager.player.crystals;
		if(crystals < rechargePricePartial)
		{
			SingleMonoBehaviour<MarketplaceController>.instance.OpenCrystalsPurchase();
			return;
		}

		confirmPurchase.Configure(1);
		confirmPurchase.Activate();
	}

	public void RechargeFull()
	{
		int crystals = LoginManager.player.crystals;

		if(crystals < rechargePriceFull)
		{
			SingleMonoBehaviour<MarketplaceController>.instance.OpenCrystalsPurchase();
			return;
		}

		confirmPurchase.Configure(2);
		confirmPurchase.Activate();
	}

	public void DoRecharge(int type, int cost)
	{
		// Checked again here because the balance or charge count may have changed after the
		// confirmation opened.
		if(chargesLeft >= maxBatteryCharges || LoginManager.player.crystals < cost)
		{
			return;
		}

		BellaRen.GALogEvent("SE_CrySptVM", cost);

		// Blocks further purchases until ProcessRecharge finishes its server round-trip.
		chargeGroup.interactable = false;
		StartCoroutine(ProcessRecharge(type));
	}

	private IEnumerator ProcessRecharge(int type)
	{
		// The calls run in order, and timers are refreshed only after both finish, so the display
		// shows the state after the reset.
		yield return SingleMonoBehaviour<_u.Server>.instance.TokenTimerReset(type, null, null, false);
		yield return SingleMonoBehaviour<_u.Server>.instance.GetPlayerRecord(_u.Server.Refresh, null);
		RefreshTimers();
		chargeGroup.interactable = true;
	}

	private void UpdateTextFields()
	{
		if (chargesLeft < maxBatteryCharges)
		{
			upperText.SetText("next battery charge in");
			CanvasHider.Deactivate(textGroup);
			CanvasHider.Activate(chargeGroup);
			// The full recharge button is offered only when the battery is empty.
			fullRechargeButton.SetActive(chargesLeft == 0);
		}
		else
		{
			upperText.SetText("your battery is fully charged!");
			lowerText.SetText("go spend some tokens!");
			CanvasHider.Activate(textGroup);
			CanvasHider.Deactivate(chargeGroup);
		}
	}

	private void Update ()
	{
		counter	+= Time.deltaTime;
		if(chargesLeft < maxBatteryCharges && counter > 1f)
		{
			counter = 0f;

			// Example: with 3725 s left, seconds = 3725 % 60 = 5, minutes = 62.08 % 60 → 2, hours
			// = 1.03 → 1, shown as "1:02:05".
			float timeValue = timeToNextRecharge - Time.time;
			if(timeValue < 0)
			{
				// The deadline is cleared before the refresh so later ticks don't send more
				// requests while the response is pending.
				timeToNextRecharge = float.MaxValue;
				RefreshTimers();
				return;
			}

			int seconds	= (int)(timeValue   % 60);
			int minutes	= (int)(timeValue/60   % 60);
			int hours	= (int)(timeValue/3600 % 24);
			if(!chargeTimer.enabled) chargeTimer.enabled = true;
			chargeTimer.SetText(hours.ToString("0") + ":" + minutes.ToString("00") + ":" + seconds.ToString("00"));
		}
	}

	private void SetTimers(PlayerTokensTimersResponse data)
	{
		chargesLeft = data.timers.remaining;
		if(data.timers.unit_wait.HasValue)
		{
			// unit_wait is relative, so adding Time.time makes the deadline that Update compares
			// against.
			timeToNextRecharge = Time.time + data.timers.unit_wait.Value;
		}
		else
		{
			timeToNextRecharge = float.MaxValue;
			UnityEngine.Debug.LogError("Missing Timer unit wait");
		}

		if(chargesLeft > 3)
			chargeTimer.SetText("");

		// Leave here to support 'Push' VendingMachine Update requests
		chargeBatteryTRoutine = chargeBatteryTRoutine.Restart(this, ChargeBatteryCoroutine(chargesLeft));

		UpdateTextFields();
	}

	private IEnumerator ChargeBatteryCoroutine(int charges)
	{
		// The view is activated first and the meter update waits one frame, so it runs on an
		// active view.
		if(!batteryView.gameObject.GetActive())
			batteryView.gameObject.SetActive(true);

		yield return TRoutine.WaitFrames(1);
		UpdateBatteryMeters();
	}

	private void UpdateBatteryMeters()
	{
		batteryMeterController?.UpdateBatteyMeters(batteryView, chargesLeft, maxBatteryCharges);
	}

	private void ResetBatteryMeters()
	{
		batteryMeterController?.ResetBatteryMeters();
	}

	private void RefreshTimers()
	{
		// The countdown is hidden and the meters reset until SetTimers delivers new data. Restart
		// replaces any pending timer request.
		chargeTimer.SetText("");
		chargeTimer.enabled = false;
		ResetBatteryMeters();

		refreshTimersTRoutine = refreshTimersTRoutine.Restart(this, RefreshTimersCoroutine());
	}

	private IEnumerator RefreshTimersCoroutine()
	{
		yield return SingleMonoBehaviour<_u.Server>.instance.GetPlayerTokenTimers(SetTimers, null, false);
	}

	protected override void OnEnable()
	{
		base.OnEnable();

		// The player record fetch is started but not awaited. Both groups stay hidden until
		// SetTimers calls UpdateTextFields.
		SingleMonoBehaviour<_u.Server>.instance.GetPlayerRecordTRoutine(_u.Server.Refresh, null);
		confirmPurchase.Deactivate();
		CanvasHider.Deactivate(textGroup);
		CanvasHider.Deactivate(chargeGroup);
		RefreshTimers();
		counter = 1f;
	}

	/// <summary>
	/// A sequential variant that waits for the player record before requesting timers.
	/// </summary>
	private IEnumerator OnEnableCoroutine()
	{
		var playerRecordTRoutine = SingleMonoBehaviour<_u.Server>.instance.GetPlayerRecordTRoutine(_u.Server.Refresh, null);
		confirmPurchase.Deactivate();
		CanvasHider.Deactivate(textGroup);
		CanvasHider.Deactivate(chargeGroup);
		yield return playerRecordTRoutine;
		yield return RefreshTimersCoroutine();
		counter = 1f;
	}
}
