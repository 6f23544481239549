/*
 * Sends the game's HTTP requests and copies some of the replies into client state. The static
 * Send, SendAsTRoutine and SendAsFuture overloads build a full URL from an endpoint and start
 * ServerRequest.SubmitRequest in one of three ways: as a Unity coroutine hosted on the singleton
 * instance, as a TRoutine, or behind a Future. Most instance methods fill a WWWForm for one
 * feature and pass it to those overloads. Others hand a ready-made request object to the private
 * generic helpers. The static Refresh overloads take decoded responses and push them into
 * LoginManager, MarketplaceController, InventoryManager and TokenRecord.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Networking;
using System.Collections.Generic;
using BellaRenEx;
using BellaRenEx.TRoutines;
using Future = BellaRenEx.TRoutines.Future;
using TRoutine = BellaRenEx.TRoutines.TRoutine;
using Newtonsoft.Json;

namespace _u {
	/// <summary>
	/// A singleton MonoBehaviour; the static send overloads reach it through instance to start
	/// coroutines and TRoutines, so it must exist before any of them is called.
	/// </summary>
	public class Server : SingleMonoBehaviour<Server> {
		public const bool isAlphaOrQA = false;

		public const string serverSuffix = "";
		public const string domain = "gameservice.example";
		public const string domainV0 = ".gameservice.example/v0/";
		/// <summary>
		/// These base URLs are mutable statics read at call time, so reassigning them redirects
		/// every later request built from them.
		/// </summary>
		public static string auth = $"https://auth.{domain}/v0/";
		public static string game = $"https://game.{domain}/v0/";
		public static string email = $"https://email.{domain}/v0/";
		/// <summary>
		/// Static initializers run in textual order, so catalog takes the value game has at that
		/// moment; a later change to game does not carry over to catalog.
		/// </summary>
		public static string catalog = game;

		public static string platform {
			get { return "googleplay"; }
		}

		public static int contextPort = 10800;
		public static string socketHost = "context.gameservice.example";

		/// <summary>
		/// Private helper for request objects that already carry their URL and body; the coroutine
		/// runs on this component, so disabling or destroying it stops pending requests.
		/// </summary>
		Coroutine Send<T, U>( T request, Action<U> successHandler = null, Action<ErrorMap> errorHandler = null, bool isBlocking = false ) where T : ServerRequest<U> {
			return StartCoroutine(request.SubmitRequest(successHandler, errorHandler, isBlocking));
		}
        TRoutine SendAsTRoutine<T, U>(T request, Action<U> successHandler = null, Action<ErrorMap> errorHandler = null, bool isBlocking = false) where T : ServerRequest<U>
        {
			// Same as Send, but the request runs as a TRoutine that is not tied to this
			// component's coroutines.
			return TRoutine.Start(request.SubmitRequest(successHandler, errorHandler, isBlocking));
        }

        TRoutine SendAsTRoutine<T, U>(MonoBehaviour inHost, T request, Action<U> successHandler = null, Action<ErrorMap> errorHandler = null, bool isBlocking = false) where T : ServerRequest<U>
        {
			// Variant that passes inHost to TRoutine.Start as the host for the request.
			return TRoutine.Start(inHost,request.SubmitRequest(successHandler, errorHandler, isBlocking));
        }

        public static Coroutine Send<T>( string endpoint, WWWForm form, Action<T> successHandler, Action<ErrorMap> errorHandler = null, bool isBlocking = false ) {
			string ep = (Attribute.IsDefined(typeof(T), typeof(ResponseAuth))? auth : Attribute.IsDefined(typeof(T), typeof(ResponseEmail))? email : game) + endpoint;
			return instance.Send(new ServerRequest<T>(ep,form), successHandler, errorHandler, isBlocking);
		}

		public static Coroutine Send( string endpoint, WWWForm form = null, Action<NullResponse> successHandler = null, Action<ErrorMap> errorHandler = null, bool isBlocking = false ) {
			// This overload never looks at response attributes and always targets the game base,
			// with NullResponse as the success type.
			string ep = game + endpoint;
			return instance.StartCoroutine(new ServerRequest<NullResponse>(ep,form).SubmitRequest(successHandler, errorHandler, isBlocking));
		}

		public static Coroutine Send<T>( string endpoint, Action<T> successHandler, Action<ErrorMap> errorHandler = null, bool isBlocking = false ) {
			string ep = (Attribute.IsDefined(typeof(T), typeof(ResponseAuth))? auth : Attribute.IsDefined(typeof(T), typeof(ResponseEmail))? email : game) + endpoint;
			// Same routing as the form overload, but the request is built from the URL alone with
			// no form attached.
			return instance.StartCoroutine(new ServerRequest<T>(ep).SubmitRequest(successHandler, errorHandler, isBlocking));
		}

        public static TRoutine SendAsTRoutine<T>(string endpoint, Action<T> successHandler = null, Action<ErrorMap> errorHandler = null, bool isBlocking = false)
        {
            string ep = (Attribute.IsDefined(typeof(T), typeof(ResponseAuth)) ? auth : Attribute.IsDefined(typeof(T), typeof(ResponseEmail)) ? email : game) + endpoint;
			return instance.SendAsTRoutine(new ServerRequest<T>(ep), successHandler, errorHandler, isBlocking);
		}

        public static TRoutine SendAsTRoutine<T>(string endpoint, WWWForm form, Action<T> successHandler = null, Action<ErrorMap> errorHandler = null, bool isBlocking = false)
        {
            string ep = (Attribute.IsDefined(typeof(T), typeof(ResponseAuth)) ? auth : Attribute.IsDefined(typeof(T), typeof(ResponseEmail)) ? email : game) + endpoint;
            return instance.SendAsTRoutine(new ServerRequest<T>(ep, form), successHandler, errorHandler, isBlocking);
        }

        public static Future<T> SendAsFuture<T>(string endpoint, WWWForm form = null, bool isBlocking = false)
		{
            Future<T> future = Future.Create<T>();
			// No handlers are given, so the outcome reaches the caller only through the returned
			// future, which is passed into SubmitRequest and also linked to the started routine.
			future.LinkTo(TRoutine.Start(new ServerRequest<T>($"{(Attribute.IsDefined(typeof(T), typeof(ResponseAuth)) ? auth : Attribute.IsDefined(typeof(T), typeof(ResponseEmail)) ? email : game)}{endpoint}", form).SubmitRequest(null, null, isBlocking, future)));
			return future;
		}

		#region Login / Register

		public void GoogleLogin( WWWForm data, Action<LoginManager.UserData> successHandler, Action<ErrorMap> errorHandler = null ) {
			// Runs with isBlocking set to true; the URL base comes from the attributes on
			// LoginManager.UserData.
			Send<LoginManager.UserData>("auth", data, successHandler, errorHandler, true);
		}

		#endregion

		#region Search Arena

		public TRoutine PostSearchArena(SearchArenasData data,
										Action<LevelPostResponse> successHandler = null,
										Action<ErrorMap> errorHandler = null) {
			WWWForm f = new WWWForm();
			// Fields go out in this order: time_period, sort_order, an optional search_string,
			// page, and then one tag field per tag.
			f.AddField("time_period", data.TimePeriod);
			f.AddField("sort_order", data.SortOrder);
			var searchString = data.SearchString;
			// A one- or two-character search string is left out entirely, so the search runs
			// without a text filter. Three or more characters are passed as given, and null or
			// empty values as an empty string.
			if (BellaRen.IsNullOrEmpty(searchString) || searchString.Length >= 3)
				f.AddField("search_string", searchString ?? "");
			f.AddField("page", data.Page.ToString());

			// The null check sits inside the loop condition, so a null Tags array adds no tag
			// fields. Each tag is added under the same key "tag", which sends the key once per
			// value.
			for (int i = 0; data.Tags != null && i < data.Tags.Length; i++)
				f.AddField("tag", data.Tags[i]);

			return SendAsTRoutine<LevelPostResponse>("arenas/search", f, successHandler, errorHandler);
		}

        #endregion

        #region Arena

        public TRoutine GetPlayerArenas(int ugid, Action<SaveLoadManager.LevelResponse> successHandler = null, Action<ErrorMap> errorHandler = null) {
			// The id is concatenated into the path, so ugid 42 gives "player/42/arenas".
			return SendAsTRoutine<SaveLoadManager.LevelResponse>("player/" + ugid + "/arenas", successHandler, errorHandler);
		}

		public TRoutine GetCurrentPlayerArenas(Action<SaveLoadManager.LevelResponse> successHandler = null, Action<ErrorMap> errorHandler = null) {
			return SendAsTRoutine<SaveLoadManager.LevelResponse>("player/" + PlayerCharacter.GetLocalInstanceUgidString() + "/arenas", successHandler, errorHandler);
		}

		public TRoutine GetArenaById(int arenaId, Action<SaveLoadManager.SingleLevelResponse> successHandler = null, Action<ErrorMap> errorHandler = null) {
			return SendAsTRoutine<SaveLoadManager.SingleLevelResponse>("arena/"+arenaId, successHandler, errorHandler);
		}

		#endregion

		#region Player

		public Coroutine GetPlayerRecord(int userId, Action<PlayerResponse> successHandler, Action<ErrorMap> errorHandler = null) {
			// The id is concatenated into the path, so userId 7 requests "player/7".
			return Send<PlayerResponse>("player/" + userId, successHandler, errorHandler);
		}

		public Coroutine GetPlayerRecord(Action<PlayerResponse> successHandler, Action<ErrorMap> errorHandler = null) {
			// Looks up the logged-in user's ugid, so LoginManager.user must be set before the
			// call.
			return GetPlayerRecord(LoginManager.user.ugid, successHandler, errorHandler);
		}

		/// <summary>
		/// Same request as the parameterless GetPlayerRecord, but returned as a TRoutine instead of
		/// a Coroutine.
		/// </summary>
		public TRoutine GetPlayerRecordTRoutine(Action<PlayerResponse> successHandler, Action<ErrorMap> errorHandler = null) => SendAsTRoutine<PlayerResponse>("player/" + LoginManager.user.ugid, successHandler, errorHandler);

		public Coroutine GetPlayerRecordX(Action<PlayerResponse> successHandler, Action<ErrorMap> errorHandler = null) {
			// Requests plain "player" with no id in the path.
			return Send<PlayerResponse>("player",successHandler,errorHandler);
		}

		public static void Refresh( PlayerResponse data ) {
			// This must come first, because the credit and crystal updates below read their values
			// back from LoginManager.player.
			LoginManager.player = data.player;

			// Loadouts are applied only when IsGreaterThanZero holds for them; otherwise the
			// current client loadouts stay as they are.
			if(data.gadget_loadouts.IsGreaterThanZero())
				InventoryManager.GetCurrentGadgetLoadoutFromServer(data.gadget_loadouts);

			if(data.gizmo_loadouts.IsGreaterThanZero())
				InventoryManager.GetCurrentGizmoLoadoutFromServer(data.gizmo_loadouts);

			if(data.dlc_owned != null)
				MarketplaceController.instance.dlc_owned = data.dlc_owned;

			if (data.emojis != null)
				MarketplaceController.instance.SetOwnedEmojis(data.emojis);

			if (data.emotes != null)
				MarketplaceController.instance.SetOwnedEmotes(data.emotes);

			// The owned-item filter is pushed to the selfie camera and to the chat emote list only
			// while a ChatEmoteList instance exists.
			if (ChatEmoteList.instance != null)
			{
				string[] ownedEmojisAndEmotes = MarketplaceController.instance.GetOwnedEmojisAndEmotes();
				SelfieCameraController.instance.HideUnpurchasedEmojis(ownedEmojisAndEmotes);
				ChatEmoteList.instance.HideUnpurchasedEmojis(ownedEmojisAndEmotes);
			}

			// An empty characters array sets default(Character); otherwise the first entry is
			// used.
			LoginManager.SetCharacter(data.characters.Length == 0 ? default(Character) : data.characters[0]);
			MarketplaceController.instance.SetCredits(LoginManager.player.credits);
			MarketplaceController.instance.SetCrystals(LoginManager.player.crystals);
			MarketplaceController.instance.SetOwnedWearables(data.wearables);

			// Currency inventory is refreshed only once TokenRecord.all has been populated.
			if(TokenRecord.all != null)
				InventoryManager.UpdateInventory(InventoryType.Currency);

			// DLC purchasables are refreshed only once SKU records have loaded.
			if(MarketplaceController.instance != null && MarketplaceController.instance.skuRecords != null)
				MarketplaceDLCPurchasable.RefreshAll();

            if (YoungUserProtectionManager.instance != null && YoungUserProtectionManager.instance.active)
                YoungUserProtectionManager.instance.RefreshParentVerified();

            // Friends lists are refreshed on every call, whatever the response holds.
            SocialServer.RefreshFriendsLists();

			ForceFactorWidget.instance?.SelfPopulateProfileImage();
		}
		#endregion

		#region Level / SaveLoad
		public Coroutine ModifyLevel( int level, string fake, int ugid, Action<ModifyLevelResponse> successHandler = null, Action<ErrorMap> errorHandler = null ) {
			WWWForm f = new WWWForm();
			f.AddField("level", level);
			f.AddField("fake", fake);

			// A ugid of zero or below leaves the field out of the form entirely.
			if (ugid > 0)
				f.AddField("ugid", ugid);

			// Only the encoded body bytes reach the request; the form's own headers are not
			// passed.
			return Send(new ModifyLevelRequest(f.data), successHandler, errorHandler);
		}
		#endregion

		#region Character & Wardrobe
		public Coroutine UpdateCharacter( Action<UpdateCharacterEndpoint.Response> successHandler,
											Action<ErrorMap> errorHandler = null, string name = null,
											AvatarOutfitData appearance = null, string meta = null, string avatar_key = null ) {
			// Each optional argument is sent only when it is non-null, so the server receives only
			// the fields the caller wants changed.
			WWWForm form = new WWWForm();
			if (name != null) {
				form.AddField("name", name);
			}
			if (appearance != null) {
				// The appearance is sent as a JSON string produced by Json.NET.
				form.AddField("appearance", JsonConvert.SerializeObject(appearance));
			}
			if (meta != null) {
				form.AddField("meta", meta);
			}
			if (avatar_key != null) {
				form.AddField("avatar_key", avatar_key);
			}
			
			if (LoginManager.user != null && LoginManager.user.isActivated) {
				// true.ToString() yields "True", so ToLower is what makes the value "true".
				form.AddField("no_metrics", true.ToString().ToLower());
			}
			// The path uses LoginManager.character.id, so a character must already be set.
			return Send("character/" + LoginManager.character.id, form, successHandler, errorHandler);
		}

		public static void Refresh( UpdateCharacterEndpoint.Response data ) {
			LoginManager.SetCharacter(data.character);	
		}

		public Coroutine GetTraits(Action<TraitsResponse> successHandler, Action<ErrorMap> errorHandler = null) {
			return Send(new TraitsRequest(), successHandler, errorHandler);
		}

		public Coroutine GetPlayerTraits(Action<TraitsResponse> successHandler, Action<ErrorMap> errorHandler = null) {
			return Send(new PlayerTraitsRequest(), successHandler, errorHandler);
		}

		public Coroutine ModifyWearables(int variant, int ugid, Action<ModifyWearablesResponse> successHandler = null, Action<ErrorMap> errorHandler = null)
		{
			WWWForm f = new WWWForm();
			f.AddField("variant", variant);

			// A ugid of zero or below leaves the field out of the form.
			if (ugid > 0)
				f.AddField("ugid", ugid);

			return Send(new ModifyWearablesRequest(f.data), successHandler, errorHandler);
		}

		#endregion
		#region Player Tokens & Currency
		public Coroutine ModifyCurrency(string type, string method, int amount, int ugid, Action<ModifyCurrencyResponse> successHandler = null, Action<ErrorMap> errorHandler = null) {
			WWWForm f = new WWWForm();
			f.AddField("method", method);
			f.AddField("amount", amount);
			f.AddField("type", type);

			// A ugid of zero or below leaves the field out of the form.
			if (ugid > 0)
				f.AddField("ugid", ugid);

			return Send(new ModifyCurrencyRequest(f.data), successHandler, errorHandler);
		}

		public Coroutine ModifyTokens(int type, int ugid, Action<ModifyTokensResponse> successHandler = null, Action<ErrorMap> errorHandler = null) {
			WWWForm f = new WWWForm();
			f.AddField("type", type);

			// A ugid of zero or below leaves the field out of the form.
			if (ugid > 0)
				f.AddField("ugid", ugid);

			return Send(new ModifyTokensRequest(f.data), successHandler, errorHandler);
		}

        public TRoutine GetPlayerTokens(Action<TokensResponse> successHandler, Action<ErrorMap> errorHandler = null, bool isBlocking = false) {
            return SendAsTRoutine(new PlayerTokensRequest(), successHandler, errorHandler, isBlocking);
		}

        public static void Refresh(TokensResponse data) {
			// Replaces the token records with the list from the response.
			TokenRecord.Set(data.tokens.records);
		}


        public TRoutine ConvertAndGetPlayerTokens(int tokenType, Action<TokensResponse> successHandler, Action<ErrorMap> errorHandler = null, bool isBlocking = false)
        {
			return SendAsTRoutine(new ConvertPlayerTokensRequest(tokenType), successHandler, errorHandler, isBlocking);
        }

		public Coroutine GetPlayerTokenTimers(Action<PlayerTokensTimersResponse> successHandler, Action<ErrorMap> errorHandler = null, bool isBlocking = false)
        {
			return Send(new PlayerTokensTimersRequest(), successHandler, errorHandler, isBlocking);
		}

		public TRoutine PostSpendPlayerToken(int tokenType, Action<SpendTokensResponse> successHandler = null, Action<ErrorMap> errorHandler = null, bool isBlocking = false)
        {
			// Goes through SpendPlayerTokenRequest with BellaRen.GetDummyWWWFormData() as its
			// body. PostSpendPlayerTokens below instead posts a "token" field to "player/tokens".
			return SendAsTRoutine(new SpendPlayerTokenRequest(tokenType, BellaRen.GetDummyWWWFormData()), successHandler, errorHandler, isBlocking);

		}

		public TRoutine PostSpendPlayerTokens(int tokenType, Action<SpendTokensResponse> successHandler = null, Action<ErrorMap> errorHandler = null, bool isBlocking = false)
        {
			var form = new WWWForm();
			form.AddField("token", tokenType);

			// The URL base is chosen from SpendTokensResponse's attributes by the static overload.
			return SendAsTRoutine("player/tokens", form, successHandler, errorHandler, isBlocking);
		}

        public Coroutine TokenTimerReset(int rechargeId, Action<TokenTimerResetResponse> successHandler = null, Action<ErrorMap> errorHandler = null, bool isBlocking = false) {
			return Send(new TokenTimerResetRequest(rechargeId, BellaRen.GetDummyWWWFormData()), successHandler, errorHandler, isBlocking);
		}

		#endregion
		#region Player Fragments
		public Coroutine ModifyFragments(int part, string method,
										int amount, int ugid,
										Action<ModifyFragmentsResponse> successHandler = null,
										Action<ErrorMap> errorHandler = null) {
			WWWForm f = new WWWForm();
			f.AddField("part", part);
			f.AddField("method", method);
			f.AddField("amount", amount);

			// A ugid of zero or below leaves the field out of the form.
			if (ugid > 0)
				f.AddField("ugid", ugid);

			return Send(new ModifyFragmentsRequest(f.data), successHandler, errorHandler);
		}
		#endregion
		#region Skus
		public Coroutine GetSkus(Action<SkusResponse> successHandler, Action<ErrorMap> errorHandler = null) {
			return Send(new SkusRequest(), successHandler, errorHandler);
		}

		public Coroutine GetSku(int skuId, Action<SkuResponse> successHandler, Action<ErrorMap> errorHandler = null) {
			return Send(new SkuRequest(skuId), successHandler, errorHandler);
		}

		public Coroutine PostSkuBuy(int skuId, string currency, Action<SkuBuyResponse> successHandler, Action<ErrorMap> errorHandler = null) {
			WWWForm f = new WWWForm();
			f.AddField("currency",currency);
			// Purchases run with isBlocking set to true; the chosen currency is the only form
			// field.
			return Send(new SkuBuyRequest(skuId,f.data), successHandler, errorHandler, true);
		}

		public TRoutine GetPipsSku(int skuId, Action<SkuResponse> successHandler, Action<ErrorMap> errorHandler = null)
		{
			// Builds the same SkuRequest as GetSku, but returns a TRoutine and passes isBlocking
			// as false.
			return SendAsTRoutine(new SkuRequest(skuId), successHandler, errorHandler, false);
		}
        #endregion
        #region Marketplace
		public Coroutine GetMarketplaceItems(Action<MarketplaceItemsResponse> successHandler, Action<ErrorMap> errorHandler = null) {
			return Send(new MarketplaceItemsRequest(), successHandler, errorHandler);
		}

		public Coroutine PostDlcBuy(IAPReceipt<IAPGooglePayload> receipt, Action<DlcBuyResponse> successHandler = null, Action<ErrorMap> errorHandler = null) {
			// The DLC record is looked up by the store product id in the receipt payload; its id
			// is sent together with the package name and purchase token from the same payload.
			DlcRecord dlc = SkuData.KeyToDlc[receipt.PayloadData.data.productId];

			WWWForm f = new WWWForm();
			f.AddField("dlc",dlc.id);
			f.AddField("packageName",receipt.PayloadData.data.packageName);
			f.AddField("purchaseToken",receipt.PayloadData.data.purchaseToken);

			return Send(new DlcBuyRequest(f.data), successHandler, errorHandler, true);
		}
		#endregion
		#region Player Gadgets and Gizmos
		public TRoutine GetPlayersGadgets(Action<GadgetsResponse> successHandler = null, Action<ErrorMap> errorHandler = null)
		{
			return SendAsTRoutine<GadgetsResponse>("player/gadgets", successHandler, errorHandler);
		}

		public TRoutine PostPurchaseGadgetsWithPips(string friendlyId, Action<GadgetsPostResponse> successHandler = null, Action<ErrorMap> errorHandler = null)
        {
			// No form is attached, so only the friendly id in the path identifies the gadget.
			return SendAsTRoutine<GadgetsPostResponse>("gadget/" + friendlyId + "/pips", successHandler, errorHandler);
        }

        #endregion
        #region Gadget/Gizmo Loadouts

        TRoutine PostLoadouts(string endpoint, InventoryType type, string[] ids, Action<LoadoutResponse> successHandler = null, Action<ErrorMap> errorHandler = null) {
			// The "kind" value comes from the enum name with every "s" removed and the result
			// lowercased, so Gadgets becomes "gadget" and Gizmos becomes "gizmo".
			var gtype = type.ToString().Replace("s","").ToLower();
			WWWForm form = new WWWForm();

			form.AddField("kind", gtype);
			// With null ids no object field is added; otherwise each id is added under the
			// repeated key "object".
			ids?.ForEach(item => form.AddField("object", item));

			return SendAsTRoutine<LoadoutResponse>(endpoint, form, successHandler, errorHandler);
		}

		string loadoutEndpoint {
			// The path uses LoginManager.player.ugid, so the player record must have loaded before
			// any loadout call.
			get => "player/" + LoginManager.player.ugid + "/loadout";
		}

		public TRoutine PostCreateGadgetLoadout(string[] ids, Action<LoadoutResponse> successHandler = null, Action<ErrorMap> errorHandler = null) {
			return PostLoadouts(loadoutEndpoint, InventoryType.Gadgets, ids, successHandler, errorHandler);
		}

		public TRoutine PostUpdateGadgetLoadout(int loadoutId, string[] ids, Action<LoadoutResponse> successHandler = null, Action<ErrorMap> errorHandler = null) {
			// A loadoutId of 7 appends "/7" to the path, turning the create endpoint into the
			// update endpoint for that loadout.
			return PostLoadouts(loadoutEndpoint + '/' + loadoutId, InventoryType.Gadgets, ids, successHandler, errorHandler);
		}

		public TRoutine PostUpdateLoadout(int loadoutId, int gadget, string name, int[] parts, LoadoutMetadata meta, Action<LoadoutResponse> successHandler = null, Action<ErrorMap> errorHandler = null) {
			// The metadata goes out as a Json.NET string; the request object receives the encoded
			// body built by BellaRen.Form from the listed key/value pairs.
			return SendAsTRoutine(new UpdateLoadoutRequest(loadoutId, BellaRen.Form("gadget", gadget, "name", name, "object", parts, "meta", JsonConvert.SerializeObject(meta)).data), successHandler, errorHandler);
		}

		public TRoutine PostUpdateGizmoLoadout(int loadoutId, int[] ids, Action<LoadoutResponse> successHandler = null, Action<ErrorMap> errorHandler = null) {
            // PostLoadouts takes strings, so the ids are converted first; 12 becomes "12".
            var idsAsStrings = ids.Select(i => i.ToString()).ToArray();
			return PostLoadouts(loadoutEndpoint + '/' + loadoutId, InventoryType.Gizmos, idsAsStrings, successHandler, errorHandler);
		}

		public TRoutine DeleteGizmo( GizmoRecord gizmoRecord, Action<DeleteResponse> successHandler = null, Action<ErrorMap> errorHandler = null ) {
			string blocksSerialized = gizmoRecord.GetBlocksSerializedForDeleting();
			WWWForm form = new WWWForm();

			form.AddField("title", gizmoRecord.GizmoName);
			form.AddField("blocks", blocksSerialized);

			// A gizmo id of 0 targets "player/{ugid}/gizmo" with no id segment; id 15 targets
			// "player/{ugid}/gizmo/15".
			return SendAsTRoutine<DeleteResponse>($"player/{LoginManager.user.ugid}/gizmo{(gizmoRecord.id != 0 ? "/" + gizmoRecord.id : "")}", form, successHandler, errorHandler);
		}

        #endregion

        #region Block customization
        public TRoutine GetPlayerBlocks(Action <BlocksResponse> successHandler = null, Action<ErrorMap> errorHandler = null) {
			return SendAsTRoutine<BlocksResponse>("player/" + LoginManager.user.ugid + "/blocks", successHandler, errorHandler);
		}
		#endregion
		#region Matches / Minigame Summary
		public Coroutine PostEndMatch( string matchId, int host, int arena, string kind, string summary, Action<MatchResponse.Data> successHandler = null, Action<ErrorMap> errorHandler = null ) {
			WWWForm form = new WWWForm();
			// Unlike the other level and currency calls, this one also passes the form's headers
			// to the request along with the body.
			form.AddField("end", "true");
			form.AddField("host", host);
			form.AddField("arena", arena);
			form.AddField("kind", kind);
			form.AddField("summary", summary);
			return Send( new EndMatchRequest( matchId, form.data, form.headers ), successHandler, errorHandler );
		}
		#endregion

		#region Treasure Hunts
		public TRoutine TryGetCurrentTreasureHunts(
			Action<CurrentTreasureHuntsResponse> successHandler,
			Action<ErrorMap> errorHandler = null)
		{
			// The type arguments are spelled out because the helper has two generic parameters and
			// this call names both the request and the response type.
			return SendAsTRoutine<CurrentTreasureHuntsRequest, CurrentTreasureHuntsResponse>(
				new CurrentTreasureHuntsRequest(),
				successHandler,
				errorHandler);
		}

		public static void Refresh( CurrentTreasureHuntsResponse data ) {

		}

		public TRoutine TryGetPersonalTreasureHunts(int count,
			Action<CurrentTreasureHuntsResponse> successHandler,
			Action<ErrorMap> errorHandler = null)
		{
			WWWForm f = new WWWForm();
			// The count is sent as a form field rather than in the path.
			f.AddField("count", count);

			return SendAsTRoutine<PersonalTreasureHuntsRequest, CurrentTreasureHuntsResponse>(
           		new PersonalTreasureHuntsRequest(f.data),
           		successHandler,
           		errorHandler);
		}

		public TRoutine TryPostClaimTreasureHuntKey(string key,
			Action<ClaimTreasureHuntKeyResponse> successHandler = null,
			Action<ErrorMap> errorHandler = null)
		{
			WWWForm f = new WWWForm();
			f.AddField("key", key);

			return SendAsTRoutine<ClaimTreasureHuntKeyRequest, ClaimTreasureHuntKeyResponse>(
				new ClaimTreasureHuntKeyRequest(f.data),
				successHandler,
				errorHandler);
		}

		public TRoutine TryPostClaimPersonalTreasureHuntKey(string key, int keysAlreadyClaimed,
			Action<ClaimTreasureHuntKeyResponse> successHandler = null,
			Action<ErrorMap> errorHandler = null)
		{
			WWWForm f = new WWWForm();
			f.AddField("key", key);
			// The caller's count of already-claimed keys is sent as total_complete.
			f.AddField("total_complete", keysAlreadyClaimed);

			return SendAsTRoutine<ClaimPersonalTreasureHuntKeyRequest, ClaimTreasureHuntKeyResponse>(
				new ClaimPersonalTreasureHuntKeyRequest(f.data),
				successHandler,
				errorHandler);
		}

		public TRoutine TryPostCompletePersonalTreasureHuntKey(
			Action<CompletePersonalTreasureHuntKeyResponse> successHandler = null,
			Action<ErrorMap> errorHandler = null)
		{
			WWWForm f = new WWWForm();
			f.AddField("key", "");

			return SendAsTRoutine<CompletePersonalTreasureHuntKeyRequest, CompletePersonalTreasureHuntKeyResponse>(
				new CompletePersonalTreasureHuntKeyRequest(f.data),
				successHandler,
				errorHandler);
		}


		public TRoutine TryPostResetPersonalTreasureHuntKey(Action<CompletePersonalTreasureHuntKeyResponse> successHandler = null, Action<ErrorMap> errorHandler = null)
        {
			WWWForm f = new WWWForm();
			f.AddField("key", "");

			// The reset request reuses the completion response type.
			return SendAsTRoutine<ResetPersonalTreasureHuntKeyRequest, CompletePersonalTreasureHuntKeyResponse>(
				new ResetPersonalTreasureHuntKeyRequest(f.data),
				successHandler,
				errorHandler);
		}

        #endregion

        public Coroutine UploadMedia( byte[] mediaContents, Action<MediaUploadResponse> successHandler = null, Action<ErrorMap> errorHandler = null ) {
			WWWForm form = new WWWForm();

			// The bytes are added as a binary "file" part, which makes the body a multipart form.
			form.AddBinaryData("file", mediaContents);

			Dictionary<string, string> headers = form.headers;
			// The form's multipart headers are merged with BellaRen.lorrenHeaders, and the result
			// travels with the body so the content type stays intact.
			headers.Merge(BellaRen.lorrenHeaders);
			return Send(new MediaUploadRequest( form.data, headers ), successHandler, errorHandler );
		}

        public Coroutine PostVerifyUsername(string username, Action<VerifyUsernameResponse> successHandler, Action<ErrorMap> errorHandler = null)
        {
			WWWForm form = new WWWForm();

			// The name is sent under the key "dname".
			form.AddField("dname", username);

			return Send(new VerifyUsernameRequest(form.data), successHandler, errorHandler);
		}

        public Coroutine ReportUser(string ugid, string reason, string comments, Action<ReportUserReponse> successHandler = null, Action<ErrorMap> errorHandler = null) {
			WWWForm form = new WWWForm();

			form.AddField("ugid", ugid);
			form.AddField("reason", reason);
			form.AddField("comments", comments);

			// Reports run with isBlocking set to true; the ugid is taken as a string here, unlike
			// the integer ids used elsewhere.
			return Send(new ReportUserRequest(form.data), successHandler, errorHandler, true);
		}
	}
}
