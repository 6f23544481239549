/*
 * Drives the guestbook window, where owners see a list of visitor entries and visitors pick up to
 * four emojis for one entry per home. OnEnable picks the view from NetworkManager.ownsLevel. The
 * owner path fetches entries, resolves each owner's profile through ProfileData, then fills pooled
 * GuestbookVisitorElement rows. The visitor path restores a remembered entry id and reselects its
 * emojis. Picks are kept in emojiMap and shown in emojiStrip, and Dismiss posts them as a new or
 * updated entry whose id and expiry are stored in PlayerPrefs per pqId.
 */
using System.Collections.Generic;
using System.Linq;
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using TMPro;

using UI.Systems.Social.Profile;


public class GuestbookMenuController : SingleWindow<GuestbookMenuController> {

	#region Fields

	const int emojiLimit = 4;
	const int startingPoolSize = 20;

	/// <summary>
	/// Prefix of the PlayerPrefs key holding the visitor's entry id. pqId is appended, so each home
	/// keeps its own.
	/// </summary>
	public static string guestbookPPKey = "guestbookVisitorKey";
	/// <summary>
	/// Prefix of the PlayerPrefs key holding the expiry time in Unix seconds, also suffixed with
	/// pqId.
	/// </summary>
	public static string guestbookPPTimestamp = "guestbookVisitorTimestamp";

	[SerializeField]
	TextMeshProUGUI guestbookTitle = null;
	[SerializeField]
	TextMeshProUGUI guestbookMenuOwner = null;
	[SerializeField]
	TextMeshProUGUI guestbookSubmitLabel = null;
	[SerializeField]
	Image guestbookOwnerPortrait = null;
	[SerializeField]
	GameObject visitorListLabelGroup = null;
	[SerializeField]
	GameObject noVisitorsLabelGroup = null;
	[SerializeField]
	GameObject visitorGuestbook = null;
	[SerializeField]
	GameObject ownerGuestBook = null;
	[SerializeField]
	Image[] emojiStrip = null;
	[SerializeField]
	GuestbookEmojiElement[] emojiButtons = null;
	[SerializeField]
	Transform visitorListParent = null;
	[SerializeField]
	GuestbookVisitorElement visitorElementPrefab = null;


	/// <summary>
	/// Maps each chosen emoji to the strip Image showing it. Because it holds Image references
	/// rather than indices, reordering emojiStrip keeps it valid.
	/// </summary>
	Dictionary<Emote, Image> emojiMap = new Dictionary<Emote, Image>();
	/// <summary>
	/// Number of strip slots in use; positions 0 to emojiCount-1 hold the chosen emojis.
	/// </summary>
	int emojiCount = 0;
	/// <summary>
	/// Rows are popped from inactivePool and pushed onto activePool when shown, and ResetPool moves
	/// them back.
	/// </summary>
	Stack<GuestbookVisitorElement> inactivePool = new Stack<GuestbookVisitorElement>();
	Stack<GuestbookVisitorElement> activePool = new Stack<GuestbookVisitorElement>();
	List<GuestbookData> guestbookCache = new List<GuestbookData>();
	string currentGuestbookEntry = "";
	/// <summary>
	/// Home id the visitor view was last loaded for. GetVisitorGuestbook refetches the saved entry
	/// only when this differs from pqId.
	/// </summary>
	int currentHomeBase = 0;
	int currentTime = 0;

	/// <summary>
	/// Outstanding profile lookups in GuestbookResponseAsync. Each callback decrements it, and the
	/// coroutine waits for it to reach zero.
	/// </summary>
	private int ownerCount = 0;

	#endregion

	#region Accessors

	EmojiDataCollection collection { get { return DataCollectionManager.instance.EmojiData; } }

	public struct GuestbookData {
		public string visitorName;
		public string visitorPortralURL;
		public string visitTime;
		public string[] emojis;
        public GuestbookData(VisitorData visitorData, string vTime, string[] vEmojis) {
			visitorName = visitorData.visitorName;
			visitorPortralURL = visitorData.visitorPortralURL;
			visitTime = vTime;
			emojis = vEmojis;
		}
    }
	public struct VisitorData {
		public string visitorName;
		public string visitorPortralURL;
        public VisitorData (string vName, string vPortrait) {
			visitorName = vName;
			visitorPortralURL = vPortrait;
        }
    }

	public int EmojiCount {
		get { return emojiCount; }
	}

	/// <summary>
	/// Negation of the active save's id, used both in server paths and in PlayerPrefs keys.
	/// </summary>
	int pqId { get { return -SaveLoadManager.active.id; } }

	#endregion
	#region Network

	public void GetGuestbook() {
		currentHomeBase = pqId;
		_u.Server.Send<GuestbookEntriesResponse>("home/" + pqId + "/guestbook", GuestbookResponse, NoGuestbookEntries, false);
	}

	public void GetVisitorGuestbook() {
		// Seconds since the Unix epoch, in UTC.
		int newTime = (int)((DateTime.Now).ToUniversalTime() - new DateTime(1970, 1, 1)).TotalSeconds;
		int previousTime = PlayerPrefs.GetInt(guestbookPPTimestamp + pqId, 0);

		currentGuestbookEntry = PlayerPrefs.GetString(guestbookPPKey + pqId, "");

		// If time has expired
		if (newTime > previousTime) {
			ResetGuestbook();
			currentGuestbookEntry = "";
		}
		else {
			// Within the window, the saved entry is fetched and its emojis reselected only when
			// switching to a different home. Reopening the same home keeps the current strip.
			if (currentHomeBase != pqId) {
				ResetGuestbook();
				_u.Server.Send<GuestbookEntryResponseGET>("home/" + pqId + "/guestbook/" + currentGuestbookEntry, VisitorGuestbookResponse, NoVisitorEntry, false);
			}
		}

		currentHomeBase = pqId;

		if (BellaRen.IsNullOrEmpty(currentGuestbookEntry))
			guestbookSubmitLabel.SetText("SUBMIT");
		else
			guestbookSubmitLabel.SetText("UPDATE");
	}

	void GuestbookResponse(GuestbookEntriesResponse response) {
		StartCoroutine(GuestbookResponseAsync(response));
	}

	void VisitorGuestbookResponse(GuestbookEntryResponseGET response) {
		string entryID = response.entry.id;
		int playerID = response.entry.player;
		int homeID = response.entry.home;
		string[] emojiArry = response.entry.emojis;
		string emojiStr = "";

		for (int i = 0; i < emojiArry.Length; i++) {
			emojiStr += emojiArry[i] + ' ';
        }

		Debug.LogError("Vistor Entry, id: " +
			entryID + ", player: " + playerID + ", home: " + homeID +
			", emojis: " + emojiStr);

		// Names without emoji data are logged and dropped, so fewer buttons may be selected than
		// the server returned.
		Emote[] emojisToSelect = GetEmojisFromStringArray(emojiArry);

		for (int i = 0; i < emojisToSelect.Length; i++) {
			SelectEmojiButton(emojisToSelect[i]);
        }
    }

	void SelectEmojiButton(Emote emojiType) {
		for (int i = 0; i < emojiButtons.Length; i++) {
			if(emojiButtons[i].EmojiType == emojiType) {
				// Only the first button with a matching type is selected.
				emojiButtons[i].UE_SelectEmoji();
				return;
            }
        }
		Debug.LogError("Couldn't find button associated with emoji <" + emojiType.ToString() + ">");
    }

	void NoVisitorEntry(ErrorMap errorMap) {
		Debug.LogError("no visitor entries for guetsbook");
    }

	IEnumerator GuestbookResponseAsync(GuestbookEntriesResponse response) {

		ResetPool();
		guestbookCache.Clear();

		Dictionary<int, VisitorData> basicPlayerData = new Dictionary<int, VisitorData>();

		// Every owner's profile is requested in turn. Each callback adds the name and avatar URL
		// when a profile came back, and counts down ownerCount either way.
		if (response.owners != null && !BellaRen.IsNullOrEmpty(response.owners)) {
			ownerCount = response.owners.Length;
			for (int i = 0; i < response.owners.Length; i++) {
				var player = response.owners[i];
				var playerUGID = player.ugid;
				var playerName = player.name;
				ProfileData.Get(playerUGID,
					x => {
						if (x != null)
							basicPlayerData.Add(playerUGID, new VisitorData(playerName, x.avatarImageUrl));
						ownerCount -= 1;
					});
			}
		}

        // Polls once per frame until every lookup has answered, so entries are built only after
        // basicPlayerData is complete.
        while (ownerCount > 0 ){
			yield return null;
		}

		if (response.entries != null && !BellaRen.IsNullOrEmpty(response.entries)) {
			// Walks from the end of the array and reads at most startingPoolSize entries: with 30
			// entries, indices 29 down to 10 are read. Entries whose player has no profile are
			// skipped but still use one of the 20 iterations.
			for (int i = 0, len = Mathf.Min(response.entries.Length, startingPoolSize); i < len; i++) {

				int index = response.entries.Length - i - 1;
				var entry = response.entries[index];

				if (!basicPlayerData.ContainsKey(entry.player)) {
					Debug.LogError("No player data for entry; id = " + entry.id + ", ugid = " + entry.player);
					continue;
				}

				var vData = basicPlayerData[entry.player];
				var gData = new GuestbookData(vData, entry.Timestamp, entry.emojis);
				guestbookCache.Add(gData);
				AddGuestbookEntry(gData);
			}
		}
		// Exactly one of the two label groups is shown, depending on whether any row was added.
		visitorListLabelGroup.SetActive(activePool.Count > 0);
		noVisitorsLabelGroup.SetActive(activePool.Count < 1);
	}

	void PostGuestbookEntry() {
		int newTime = (int)((DateTime.Now).ToUniversalTime() - new DateTime(1970, 1, 1)).TotalSeconds;
		int previousTime = PlayerPrefs.GetInt(guestbookPPTimestamp + pqId, 0);

		var key = currentGuestbookEntry;

		// A new entry is created when none is remembered or the 100-second window has passed.
		// Otherwise the remembered entry is updated in place.
		if (BellaRen.IsNullOrEmpty(key) || newTime > previousTime)
			CreateGuestbookEntry();
		else
			UpdateGuestbookEntry();
	}

	void CreateGuestbookEntry() {
		_u.Server.Send<GuestbookEntryResponse>("home/" + pqId + "/guestbook",
			BellaRen.Form(
				"message", "", "emoji", GetEmojisFromMap()
				),
			(ge) => {
				int newTime = (int)((DateTime.Now).ToUniversalTime() - new DateTime(1970, 1, 1)).TotalSeconds;
				currentGuestbookEntry = ge.entry.id;
				// Starts a new 100-second window and remembers the entry id for this home.
				PlayerPrefs.SetInt(guestbookPPTimestamp + pqId, newTime + 100);
				PlayerPrefs.SetString(guestbookPPKey + pqId, currentGuestbookEntry);

				BellaRen.GALogEvent("GBookOthersReact");
				BellaRen.GALogEventWithMaxLimit("1stGBookOthersReact", 1);

				Debug.Log("Successfully added guestbook entry: " + ge.entry.id);
			}, null, false);
	}

	void UpdateGuestbookEntry() {
		WWWForm form = BellaRen.Form(
				"message", "", "emoji", GetEmojisFromMap()
				);

		_u.Server.Send<GuestbookEntryResponse>("home/" + pqId + "/guestbook/" + currentGuestbookEntry,
			form,
			(ge) => {
				int newTime = (int)((DateTime.Now).ToUniversalTime() - new DateTime(1970, 1, 1)).TotalSeconds;
				currentGuestbookEntry = ge.entry.id;
				// An update also restarts the 100-second window.
				PlayerPrefs.SetInt(guestbookPPTimestamp + pqId, newTime + 100);
				PlayerPrefs.SetString(guestbookPPKey + pqId, currentGuestbookEntry);

				Debug.Log("Successfully updated guestbook entry: " + (currentGuestbookEntry));
			}, null, false);
	}

	string[] GetEmojisFromMap() {
		List<string> emojiList = new List<string>();
		// Converts the chosen emojis to server names. The order follows emojiMap's enumeration,
		// not the strip positions.
		foreach (KeyValuePair<Emote, Image> entry in emojiMap) {
			EmojiData data = collection.GetGuestbookEmojiData(entry.Key);
			if (data == null) {
				Debug.LogError("Couldn't find emoji data for item '" + entry.Key + "'");
				continue;
			}
			emojiList.Add(data.ServerName);
		}
		return emojiList.ToArray();
	}

	Emote[] GetEmojisFromStringArray(string[] emojis) {
		List<Emote> emojiList = new List<Emote>();
		for (int i = 0; i < emojis.Length; i++) {
			EmojiData data = collection.GetGuestbookEmojiData(emojis[i]);
			if (data == null) {
				Debug.LogError("Couldn't find emoji data for item '" + emojis[i] + "'");
				continue;
			}
			emojiList.Add(data.Type);
		}
		return emojiList.ToArray();
	}

	void NoGuestbookEntries(ErrorMap errorMap) {
		visitorListLabelGroup.SetActive(false);
		noVisitorsLabelGroup.SetActive(true);
	}


	void AddTestEntry(params string[] emojis) {
		string portraitURL = PlayerCharacter.localInstance.playerAvatar.CharacterPortraitURL;
		if(emojis == null || emojis.Length < 1)
			emojis = new string[] { "happy", "sad" };
		GuestbookData gData = new GuestbookData(new VisitorData("Person's name", portraitURL), DateTime.Today.ToString(), emojis);
		AddGuestbookEntry(gData);
	}

	GuestbookVisitorElement AddGuestbookEntry(GuestbookData _data) {
		// The pool grows by one row when empty, so rows beyond startingPoolSize are created on
		// demand.
		if (inactivePool.Count < 1)
			CreateNewElement();

		GuestbookVisitorElement newElement = inactivePool.Pop();
		newElement.Populate(_data);
		activePool.Push(newElement);
		newElement.gameObject.SetActive(true);

		return newElement;
	}

	void CreateNewElement() {
		GameObject newVisitorObject = Instantiate(visitorElementPrefab.gameObject, visitorListParent);
		inactivePool.Push(newVisitorObject.GetComponent<GuestbookVisitorElement>());
		newVisitorObject.SetActive(false);
	}

	void ResetPool() {
		// Each active row is hidden and returned to inactivePool; rows are kept for reuse, not
		// destroyed.
		while (activePool.Count > 0) {
			activePool.Peek().gameObject.SetActive(false);
			inactivePool.Push(activePool.Pop());
		}
		activePool.Clear();
	}
	void CleanVisitorElements() {
		// Destroys every inactive pooled row, then empties both stacks.
		while (inactivePool.Count > 0) {
			Destroy(inactivePool.Pop().gameObject);
		}
		inactivePool.Clear();
		activePool.Clear();
	}

	#endregion
	#region Emojis

	public void SetEmojis(Emote[] _emojis) {

		int i = 0;

		// Fills slots in order up to the shorter of emojiStrip and _emojis. With 6 emojis and 4
		// slots, only the first 4 are shown and emojiCount becomes 4. emojiMap is left untouched.
		for (; i < emojiStrip.Length; i++) {
			if (i >= _emojis.Length)
				break;
			Sprite emojiSprite = collection.GetGuestbookEmojiData(_emojis[i]).IconSprite;
			emojiStrip[i].gameObject.SetActive(true);
			emojiStrip[i].sprite = emojiSprite;
		}

		emojiCount = i;
	}

	public void AddEmoji(GuestbookEmojiElement _element, Emote _emoji) {

		if (emojiCount >= emojiLimit) {
			Debug.LogError("Trying to add too many emojis to guestbooks!");
			return;
		}

		if (emojiMap.ContainsKey(_emoji)) {
			Debug.LogError("Emoji of type <" + _emoji + "> already in emoji strip!");
			return;
		}

		// On the first pick, all other buttons are set inactive and the pressed one is left alone.
		if (emojiCount == 0) {
			SetAllButtonsInactive(_element);
		}

		Sprite emojiSprite = collection.GetGuestbookEmojiData(_emoji).IconSprite;
		// The next free slot is at index emojiCount because removals compact the strip.
		emojiMap.Add(_emoji, emojiStrip[emojiCount]);

		emojiStrip[emojiCount].gameObject.SetActive(true);
		emojiStrip[emojiCount].sprite = emojiSprite;
		emojiCount += 1;

		// At the limit of four, buttons not in use are disabled so nothing more can be picked.
		if (emojiCount >= emojiLimit) {
			DisableInactiveButtons();
        }
	}

	public void RemoveEmoji(Emote _emoji) {

		if (emojiCount < 1) {
			Debug.LogError("Trying to remove guestbook emoji when strip is empty!");
			return;
		}


		if (!emojiMap.ContainsKey(_emoji)) {
			Debug.LogError("Emoji of type <" + _emoji + "> not in emoji strip!");
			return;
		}

		// Finds the slot holding this emoji's Image by reference.
		int pivot = emojiStrip.FindIndexObject(emojiMap[_emoji]);

		emojiMap.Remove(_emoji);

		emojiStrip[pivot].gameObject.SetActive(false);
		emojiCount -= 1;

		// emojiCount is decremented first, so SortEmojiStrip shifts only slots that were in use.
		SortEmojiStrip(pivot);

		if (emojiCount < emojiLimit) {
			EnableInactiveButtons();
		}
	}

	public void EnableInactiveButtons() {
		for (int i = 0; i < emojiButtons.Length; i++) {
			emojiButtons[i].EnableIfInactive();
		}
	}

	public void DisableInactiveButtons() {
		for (int i = 0; i < emojiButtons.Length; i++) {
			emojiButtons[i].DisableIfInactive();
		}
	}

	void ResetButtons() {
		for (int i = 0; i < emojiButtons.Length; i++) {
			emojiButtons[i].SetInactive();
			emojiButtons[i].EnableIfInactive();
		}
	}

	void SetAllButtonsInactive(GuestbookEmojiElement _element) {
		for (int i = 0; i < emojiButtons.Length; i++) {
			if (emojiButtons[i] == _element)
				continue;
			emojiButtons[i].SetInactive();
		}
	}

	/// <summary>
	/// Moves the Image at pivot to the end of the used slots, shifting later ones down both in the
	/// array and in sibling order. Example: with used slots A, B, C, removing B (pivot 1,
	/// emojiCount now 2) moves C to 1 and B to 2, giving A, C, B with B hidden.
	/// </summary>
	void SortEmojiStrip(int pivot) {
		var pivotTemp = emojiStrip[pivot];

		while (pivot < emojiCount) {
			emojiStrip[pivot] = emojiStrip[pivot + 1];
			emojiStrip[pivot + 1].transform.SetSiblingIndex(pivot);
			pivot++;
		}

		emojiStrip[pivot] = pivotTemp;
	}

	#endregion
	#region Window
	public override void Push(bool isModal = false) {
		base.Push(isModal);
		PersistantSingletonMonobehaviour<TopBar>.instance.Set(TopBarConfiguration.None, this);

		if (!NetworkManager.ownsLevel)
			BellaRen.GALogScreen("GBookVisit");
	}

	public override void Pop() {
		base.Pop();
		BellaRen.GaLogScreenCommons();
	}

	// submit guestbook message button
	public void Dismiss() {
		// Owners leave without posting; only visitors send their emoji selection.
		if (NetworkManager.ownsLevel) {
		}
		else {
			PostGuestbookEntry();
		}
		Pop();
	}

	/// <summary>
	/// Hides every strip slot and clears selections, then returns all buttons to inactive and
	/// enabled.
	/// </summary>
	void ResetGuestbook() {
		for (int i = 0; i < emojiStrip.Length; i++) {
			emojiStrip[i].gameObject.SetActive(false);
		}
		emojiMap.Clear();
		emojiCount = 0;

		ResetButtons();
	}

	void ShowVisitorGuestbook() {
		visitorGuestbook.SetActive(true);
		ownerGuestBook.SetActive(false);

		GetVisitorGuestbook();

		BellaRenAnalytics.SendCohortEvent("EntryInGBookOthers");
		BellaRen.GALogEventWithMaxLimit("1stEntryInGBookOthers", 1);
	}

	void ShowOwnerGuestbook() {
		// Shows the list from the last fetch at once, and GetGuestbook rebuilds it when its
		// response arrives.
		visitorListLabelGroup.SetActive(activePool.Count > 0);
		noVisitorsLabelGroup.SetActive(false);
		visitorGuestbook.SetActive(false);
		ownerGuestBook.SetActive(true);

		GetGuestbook();

		BellaRen.GALogEvent("guest");
		// The event name caps the count suffix at 8, while the value carries the real count. For
		// example, 12 rows logs GBookSelfGuests8 with 12.
		BellaRen.GALogEvent("GBookSelfGuests" + Mathf.Min(8, activePool.Count), activePool.Count);
	}

	public void InitializePool() {
		// Destroys any previous inactive rows first, then prebuilds startingPoolSize hidden rows.
		CleanVisitorElements();
		for (int i = 0; i < startingPoolSize; i++) {
			CreateNewElement();
		}
	}

	void SetTitle(string _title) {

	}

	void SetPortrait(Sprite _portrait) {
		if(_portrait == null) {
			Debug.LogError("No portrait data!");
        }
        guestbookOwnerPortrait.sprite = _portrait;
	}

	void PopulateOwnerData(ProfileData _profile) {
		// Falls back to the default title and owner text when the profile is missing or has no
		// name.
		if (_profile == null) {
			guestbookTitle.SetText("Guestbook");
			guestbookMenuOwner.SetText("A QUIRK Citizen");
			guestbookOwnerPortrait.sprite = null;

			Debug.LogError("Could not find player info for current Home Base!");
		} else {
			if (BellaRen.IsNullOrEmpty(_profile.name)) {
				guestbookTitle.SetText("Guestbook");
				guestbookMenuOwner.SetText("A QUIRK Citizen");
				Debug.LogError("No character name? using default");
			} else {
				guestbookTitle.SetText(_profile.name + "'s Guestbook");
				guestbookMenuOwner.SetText(_profile.name);
			}

			// The portrait is applied through the SetPortrait callback.
			AvatarPortraitCache.Get(_profile.avatarImageUrl, SetPortrait);
		}

	}

    protected override void Start() {
		base.Start();
		InitializePool();
    }

    /// <summary>
    /// Chooses the owner or visitor view each time the window is enabled, then requests the profile
    /// of the active level's owner to fill the title and portrait.
    /// </summary>
    protected override void OnEnable() {
        base.OnEnable();
		if (NetworkManager.ownsLevel)
			ShowOwnerGuestbook();
		else
			ShowVisitorGuestbook();

		ProfileData.Get(SingleMonoBehaviour<SaveLoadManager>.instance.GetActiveLevelRecord().owner, PopulateOwnerData);
    }

    #endregion
}
