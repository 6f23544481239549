/*
 * Runs a three-page report dialog for another player's profile. Show loads the profile, fills the
 * username field, opens the reason page and clears the block toggle. Choosing a reason recolors
 * the four labels and enables Continue only when both a reason and a username are present.
 * Continue and Back swap between the reason and comments pages, and Submit sends the report and
 * shows the sent page. Exit blocks the player if the toggle is on, then hides the dialog.
 */
using TMPro;
using UnityEngine;
using UI.Systems.Social.Profile;

namespace UI.Systems.Social.Privacy
{
    internal sealed class ReportManager : PersistantSingletonMonobehaviour<ReportManager>
    {
        private ProfileData _profileData;

        [SerializeField]
        private RectTransform _container;


        [Space(15), Header("Reason & User"), SerializeField]
        private RectTransform _reasonContainer;
        [SerializeField]
        private TMP_InputField _usernameInput;
        [SerializeField]
        private UnityEngine.UI.Button _continueButton;

        [SerializeField]
        private Color _selectedReasonColor;
        [SerializeField]
        private Color _deselectedReasonColor;

        [SerializeField]
        private TextMeshProUGUI _cheatingText;
        [SerializeField]
        private TextMeshProUGUI _bullyingText;
        [SerializeField]
        private TextMeshProUGUI _offensiveText;
        [SerializeField]
        private TextMeshProUGUI _otherText;

        [SerializeField]
        private GameObject _blockCheckmark;
        /// <summary>
        /// Reset to false by Show; read by UE_Exit to decide whether to block.
        /// </summary>
        private bool _blockState = false;



        [Space(15), Header("Additional Comments & Submit"), SerializeField]
        private RectTransform _additionalCommentsContainer;
        [SerializeField]
        private TMP_InputField _additionCommentsInput;
        [SerializeField]
        private UnityEngine.UI.Button _submitButton;

        [SerializeField, Space(15)]
        private RectTransform _reportSentContainer;


        /// <summary>
        /// Time.time after which UE_Submit may send again; 0 lets the first submit through.
        /// </summary>
        private float _nextAllowSubmitTime = 0;
        [SerializeField]
        private float _resendSubmitCooldown = 10;


        private ReportReason _reportReason = ReportReason.None;
        private enum ReportReason
        {
            None, Cheating, Bullying, Offensive, Other
        }



        protected override void Awake()
        {
            base.Awake();

            BindInputFields();
        }

        public void UE_Hide()
        {
            _container.gameObject.SetActive(false);
        }





        public void UE_SetReasonCheating() 
        {
            _reportReason = ReportReason.Cheating;
            SetReasonTextColors(_reportReason);
            // Recomputing here keeps Continue in step when a reason is picked after the username
            // was typed.
            SetContinueInteractablity();
        }
        public void UE_SetReasonBullying()
        {
            _reportReason = ReportReason.Bullying;
            SetReasonTextColors(_reportReason);
            SetContinueInteractablity();
        }
        public void UE_SetReasonOffensive()
        {
            _reportReason = ReportReason.Offensive;
            SetReasonTextColors(_reportReason);
            SetContinueInteractablity();
        }
        public void UE_SetReasonOther()
        {
            _reportReason = ReportReason.Other;
            SetReasonTextColors(_reportReason);
            SetContinueInteractablity();
        }

        private void SetReasonTextColors(ReportReason reportReason)
        {
            // Only the label matching reportReason gets the selected color; None leaves all four
            // deselected.
            _cheatingText.color = reportReason == ReportReason.Cheating ? _selectedReasonColor : _deselectedReasonColor;
            _bullyingText.color = reportReason == ReportReason.Bullying ? _selectedReasonColor : _deselectedReasonColor;
            _offensiveText.color = reportReason == ReportReason.Offensive ? _selectedReasonColor : _deselectedReasonColor;
            _otherText.color = reportReason == ReportReason.Other ? _selectedReasonColor : _deselectedReasonColor;
        }

        public void UE_Continue()
        {
            BellaRen.GALogEvent("Player_Report_Continue");

            _reasonContainer.gameObject.SetActive(false);
            _additionalCommentsContainer.gameObject.SetActive(true);
        }

        public void UE_Submit()
        {
            // With a cooldown of 10, a submit at t=5 sets the next allowed time to 15, so a second
            // press at t=12 does nothing.
            if (Time.time < _nextAllowSubmitTime)
                return;

            _nextAllowSubmitTime = Time.time + _resendSubmitCooldown;

            BellaRen.GALogEvent("Player_Report_Submit");

            _additionalCommentsContainer.gameObject.SetActive(false);
            _reportSentContainer.gameObject.SetActive(true);
            // The report sends the profile's ugid rather than the username field text, and the
            // reason as its enum name, such as "Cheating".
            Report(_profileData.ugid.ToString(), _reportReason.ToString(), _additionCommentsInput.text);
        }

        public void UE_Back()
        {
            _additionalCommentsContainer.gameObject.SetActive(false);
            _reasonContainer.gameObject.SetActive(true);
        }

        public void UE_ToggleBlock()
        {
            _blockState = !_blockState;

            // The event is logged only when blocking is turned on.
            if (_blockState)
                BellaRen.GALogEvent("Player_Block");

            _blockCheckmark.SetActive(_blockState);
        }

        public void UE_Exit()
        {
            // Blocking happens only on exit, so toggling on and off before exiting blocks nobody;
            // UE_Hide alone never blocks.
            if (_blockState)
                PrivacyManager.instance.Block(_profileData.userId);

            UE_Hide();
        }



        internal void Show(ProfileData profileData)
        {
            // Only the comments field is cleared; the username field is then overwritten with the
            // profile name.
            ClearAllText();

            _profileData = profileData;
            _usernameInput.text = profileData.name;

            _container.gameObject.SetActive(true);
            _reasonContainer.gameObject.SetActive(true);
            _additionalCommentsContainer.gameObject.SetActive(false);
            _reportSentContainer.gameObject.SetActive(false);

            _blockState = false;
            _blockCheckmark.SetActive(false);
        }

        private void BindInputFields()
        {
            // Listeners are added once in Awake; the comment listener alone controls whether
            // Submit is interactable.
            _usernameInput.onValueChanged.AddListener(OnUsernameInput);
            _additionCommentsInput.onValueChanged.AddListener(OnAdditionalCommentsInput);
        }

        private void OnUsernameInput(string text)
        {
            SetContinueInteractablity();
        }

        private void SetContinueInteractablity()
        {
            // An empty username disables Continue even with a reason chosen.
            bool hasUsername = _usernameInput.text != string.Empty;
            bool hasSelectedReason = _reportReason != ReportReason.None;

            _continueButton.interactable = hasUsername && hasSelectedReason;
        }

        private void OnAdditionalCommentsInput(string text)
        {
            // Any character, including whitespace, counts as a comment.
            bool hasComment = text != string.Empty;

            _submitButton.interactable = hasComment;
        }

        internal void Report(string ugid, string reason, string comments)
        {
            // Forwards to the shared server instance; the two trailing arguments are passed as
            // null.
            _u.Server.instance.ReportUser(ugid, reason, comments, null, null);
        }

        private void ClearAllText()
        {
            _additionCommentsInput.text = string.Empty;
        }
    }
}
