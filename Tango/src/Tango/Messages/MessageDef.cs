/*
 * Groups integer type codes as constants on two nested abstract classes: Message codes run from a
 * 30000 start marker to a 30200 cap, and Event codes start at 35000. The OutMessage classes pass
 * Message codes into MessageBase, which writes them into the Base header and into MsgType of each
 * outgoing payload. Both nested classes reuse many names, such as LOGIN_TYPE, with different
 * numbers, so the enclosing class name is what picks the value. None of these classes can be
 * instantiated because all are abstract; they only hold constants.
 */
namespace Tango.Messages {
    /// <summary>
    /// Has no members of its own besides the two nested classes, so it only acts as a qualifier, as
    /// in MessageDef.Message.LOGIN_TYPE.
    /// </summary>
    public abstract class MessageDef {
    	
    	/// <summary>
    	/// Every constant here lies between MESSAGE_UI_START and MAX_UI_MESSAGE inclusive, so a
    	/// value can be assigned to this group by a range test.
    	/// </summary>
    	public abstract class Message {
    		/// <summary>
    		/// Lower bound of the Message group; no other constant uses 30000, and the first code
    		/// is 30001.
    		/// </summary>
    		public const int MESSAGE_UI_START = 30000;
    	
    		/// <summary>
    		/// Several names in this group reappear in Event with other values, so a bare name is
    		/// ambiguous without the nested class.
    		/// </summary>
    		public const int LOGIN_NOTIFICATION_USER_ACCEPTED_TYPE = 30001;
    		public const int LOGIN_NOTIFICATION_TYPE = 30002;
		public const int MAKE_PREMIUM_CALL_TYPE = 30003;
		public const int RECEIVED_PUSH_NOTIFICATION_TYPE = 30004;
		
		public const int LOGIN_TYPE = 30005;
		public const int PUT_APP_IN_BACKGROUND_TYPE = 30006;
		public const int MAKE_CALL_TYPE = 30007;
		/// <summary>
		/// From here codes mostly advance by two and stay odd (30007, 30009, 30011), leaving values
		/// such as 30008 and 30010 unused by any constant.
		/// </summary>
		public const int REJECT_CALL_TYPE = 30009;
		public const int TERMINATE_CALL_TYPE = 30011;
		public const int ADD_VIDEO_TYPE = 30013;
		public const int REMOVE_VIDEO_TYPE = 30015;
		public const int SEND_BRILENIX_INVITATION_TYPE = 30017;
		public const int ACCEPT_CALL_TYPE = 30019;
		public const int SAVE_PERSONALINFO_TYPE = 30021;
		public const int CANCEL_BRILENIX_INVITATION_TYPE = 30023;
		public const int ACKNOWLEDGE_CALLERROR_TYPE = 30025;
		public const int END_STATE_NO_CHANGE_TYPE = 30027;
		public const int DISPLAY_PERSONALINFO_TYPE = 30029;
		public const int CALL_TIMEOUT_TYPE = 30031;
		public const int AUDIO_CONTROL_TYPE = 30033;
		public const int START_VIDEO_TRANSMISSION_TYPE = 30035;
		/// <summary>
		/// 30036 is even and sits between the odd 30035 and 30037, so the odd pattern is not a
		/// rule; a new code has to be checked against all existing values rather than inferred from
		/// its neighbours.
		/// </summary>
		public const int LAUNCH_LOG_REPORT_EMAIL_TYPE = 30036;
		public const int SEND_INVITE_LIST_TYPE = 30037;
		public const int START_VIDEO_ANIMATION_TYPE = 30039;
		/// <summary>
		/// Jumps from 30039 to 30043, so 30041 and 30045 to 30047 are free in this group.
		/// </summary>
		public const int REGISTER_USER_TYPE = 30043;
		
		public const int INVITE_DISPLAY_MAIN_TYPE = 30049;
		public const int INVITE_EMAIL_SELECTION_TYPE = 30051;
		public const int INVITE_EMAIL_SEND_TYPE = 30053;
		
		public const int CONTACTS_DISPLAY_MAIN_TYPE = 30055;
		
		public const int DISPLAY_SETTINGS_TYPE = 30057;
		
		public const int ALLOW_ACCESS_ADDRESSBOOK_TYPE = 30059;
		public const int INVITE_EMAIL_COMPOSER_TYPE = 30061;
		public const int VALIDATION_REQUEST_TYPE = 30063;
		
		public const int INVITE_SMS_SELECTION_TYPE = 30065;
		public const int INVITE_SMS_SELECTED_TYPE = 30067;
		/// <summary>
		/// 30070 breaks the odd sequence (30067, then 30070, then 30071), and from
		/// REQUEST_PHONE_FORMATTING onward consecutive values become common.
		/// </summary>
		public const int INVITE_SMS_SEND_TYPE = 30070;
		public const int REQUEST_FAQ_TYPE = 30071;
        public const int DISPLAY_REGISTER_USER_TYPE = 30073;
        
        public const int REGISTER_USER_PENDING_TYPE = 30075;
		public const int SWITCH_CAMERA_TYPE = 30077;
        public const int CLEAR_MISSED_CALL_TYPE = 30079;
        public const int REQUEST_FILTER_CONTACT_TYPE = 30081;
        public const int SEND_VALIDATION_CODE_TYPE = 30083;
        /// <summary>
        /// Unlike its neighbours this name has no _TYPE suffix, and RequestPhoneFormattingMessage
        /// refers to it by exactly this name.
        /// </summary>
        public const int REQUEST_PHONE_FORMATTING = 30084;
         
        /// <summary>
        /// 30085 is skipped between REQUEST_PHONE_FORMATTING and this code.
        /// </summary>
        public const int PUT_APP_IN_FOREGROUND_TYPE = 30086;
		public const int UI_WAKEUP_TYPE = 30087;
		
		public const int UPDATE_DEVICE_TOKEN_TYPE = 30088;
		

		public const int ACKNOWLEDGE_REGISTRATION_ERROR_TYPE = 30089;
		public const int INVITE_CONTACT_TYPE = 30090;
		public const int REQUEST_CALL_LOG_TYPE = 30091;
        public const int DELETE_CALL_LOG_TYPE = 30092;
        
        // Search and add related
        public const int CONTACT_SEARCH_REQUEST_TYPE = 30093;
        public const int ADD_CONTACT_REQUEST_TYPE = 30094;
        
        public const int VALIDATION_SHAKE_REQUIRED_RETRY_TYPE = 30095;
        public const int VALIDATION_VERIFY_PHONE_NUMBER_TYPE = 30096;
        public const int VALIDATION_CODE_REQUIRED_SUBMIT_TYPE = 30097;
        public const int VALIDATION_CODE_REQUIRED_SEND_CODE_TYPE = 30098;
        public const int VALIDATION_OTHER_REGISTERED_DEVICE_TYPE = 30099;
        public const int TEST_TYPE = 30100;
        public const int VALIDATION_DISMISS_VERIFICATION_WITH_OTHER_DEVICE_TYPE = 30101;
        public const int CONTACT_TANGO_CUSTOMER_SUPPORT_TYPE = 30102;
        public const int SHAKE_ACTION_DETECTED_TYPE = 30103;
        public const int EMAIL_CONTACT_SEARCH_TYPE = 30104;
        public const int PHONENUMBER_CONTACT_SEARCH_TYPE = 30105;
        public const int RECEIVE_MESSAGE_NOTIFICATION_TYPE = 30106;
        public const int VALIDATION_SEND_CODE_TYPE = 30107;
        public const int CONTACT_SEARCH_SUCCESS_TYPE = 30108;
        
        public const int CONTACT_SEARCH_FAILED_TYPE = 30109;
        public const int CONTACT_SEARCH_CANCEL_TYPE = 30110;
        
        public const int CLEAR_LOCAL_DATA_TYPE = 30111;
        public const int SEARCH_AND_ADD_DISPLAY_MAIN_TYPE = 30112;
        public const int CONTACT_SEARCH_TYPE_SWITCH_TYPE = 30113;
        
        public const int REQUEST_APP_LOG_TYPE = 30114;
        public const int UNREAD_MISSED_CALL_NUMBER_TYPE = 30115;
        public const int QUERY_UNREAD_MISSED_CALL_NUMBER_TYPE = 30116;
        public const int CLEAR_UNREAD_MISSED_CALL_NUMBER_TYPE = 30117;
        
        /// <summary>
        /// Upper bound of the Message group, well above the highest code 30117, so new Message
        /// codes up to 30199 fit without moving this cap.
        /// </summary>
        public const int MAX_UI_MESSAGE = 30200;
        
    	}
        
        /// <summary>
        /// Separate numbering from 35000 upward; unlike Message there is no closing cap constant,
        /// and the highest value here is 35117.
        /// </summary>
        public abstract class Event {
			/// <summary>
			/// Lower bound of the Event group; no other Event constant uses 35000.
			/// </summary>
			public const int UI_EVENT_START = 35000;
			public const int LOGIN_ERROR_TYPE = 35001;
			/// <summary>
			/// Same name as the Message constant but 35003 instead of 30001, so the two groups are
			/// not a fixed offset apart: LOGIN_TYPE is 30005 and 35005, yet LOGIN_NOTIFICATION_TYPE
			/// is 30002 and 35004.
			/// </summary>
			public const int LOGIN_NOTIFICATION_USER_ACCEPTED_TYPE = 35003;
			public const int LOGIN_NOTIFICATION_TYPE = 35004;
			public const int LOGIN_TYPE = 35005;
			public const int MAKE_PREMIUM_CALL_TYPE = 35007;
			public const int PROCESS_NOTIFICATION_TYPE = 35009;
			
			/// <summary>
			/// 35010 and 35012 are unused; gaps in this group are as irregular as in Message.
			/// </summary>
			public const int LOGIN_COMPLETED_TYPE = 35011;	
			
			
			public const int SEND_BRILENIX_INVITATION_TYPE = 35013;
			public const int SEND_CALL_INVITATION_TYPE = 35015;
			public const int CALL_RECEIVED_TYPE = 35017;
			public const int CALL_ERROR_TYPE = 35019;
			public const int SEND_CALL_ACCEPTED_TYPE = 35021;
			public const int AUDIO_IN_PROGRESS_TYPE = 35023;
			public const int AUDIO_VIDEO_IN_PROGRESS_TYPE = 35025;
			public const int SEND_PERSONAL_INFO_TYPE = 35027;
			public const int VIDEO_IN_INITIALIZATION_TYPE = 35029;
			public const int DISPLAY_REGISTER_USER_TYPE = 35031;
			public const int DISPLAY_ANIMATION_TYPE = 35033;
			
			/// <summary>
			/// 35036 is even after the odd 35033, and 35037 and 35038 follow consecutively, so the
			/// odd step does not hold here either.
			/// </summary>
			public const int LAUNCH_LOG_REPORT_EMAIL_TYPE = 35036;
			public const int UPDATE_TANGO_USERS_TYPE = 35037;
			public const int UPDATE_TANGO_ALERTS_TYPE = 35038;
			
			public const int INVITE_DISPLAY_MAIN_TYPE = 35039;
			public const int INVITE_EMAIL_SELECTION_TYPE = 35041;
			
			public const int CONTACTS_DISPLAY_MAIN_TYPE = 35047;
			
			public const int DISPLAY_SETTINGS_TYPE = 35049;
			
			public const int VALIDATION_REQUIRED_TYPE = 35051;
			public const int CONNECTIVITY_DOWN_TYPE = 35053;
			public const int CONNECTIVITY_UP_TYPE = 35055;
			
			public const int INVITE_EMAIL_COMPOSER_TYPE = 35057;
			public const int INVITE_SMS_SELECTION_TYPE = 35059;
			public const int INVITE_SMS_INSTRUCTION_TYPE = 35061;
			
			public const int VALIDATION_FAILED_TYPE = 35065;
			public const int DISPLAY_FAQ_TYPE = 35067;
			public const int AUDIO_2WAY_VIDEO_IN_PROGRESS_TYPE = 35069;
			public const int AUDIO_IN_INITIALIZATION_TYPE = 35071;
			public const int MISSED_CALL_TYPE = 35073;
			public const int UPDATE_REQUIRED_TYPE = 35075;
			public const int NETWORK_LOW_BANDWIDTH_TYPE = 35077;
			public const int NETWORK_HIGH_BANDWIDTH_TYPE = 35079;
			public const int IN_CALL_ALERT_TYPE = 35080;
			public const int IGNORED_CALL_TYPE = 35081;
			public const int AUDIO_MODE_CHANGED_TYPE = 35083;			
			public const int CALL_DISCONNECTING_TYPE = 35085;			
			public const int PHONE_FORMATTED_TYPE = 35087;
            /// <summary>
            /// 35088 is the one even value among the odd codes 35083 to 35089, and from 35090
            /// onward every Event code is consecutive up to 35117.
            /// </summary>
            public const int VALIDATION_RESULT_TYPE = 35088;
			public const int VIDEO_MODE_CHANGED_TYPE = 35089;
			
			public const int REGISTER_USER_NO_NETWORK_TYPE = 35090;
			public const int DISPLAY_INVITE_CONTACT_TYPE = 35091;
			public const int DISPLAY_CALL_LOG_TYPE = 35092;
			public const int UPDATE_CALL_LOG_TYPE = 35093;
			
			public const int SEARCH_AND_ADD_MAIN_TYPE = 35094;
			
			public const int VALIDATION_SHAKE_REQUIRED_TYPE = 35095;
			public const int VALIDATION_SHAKE_REQUIRED_TIMEOUT_TYPE = 35096;
			public const int VALIDATION_CODE_REQUIRED_TYPE = 35097;
            public const int VALIDATION_CODE_INPUT_TYPE = 35098;
            public const int VALIDATION_CODE_REINPUT_TYPE = 35099;
			public const int VALIDATION_QUERY_OTHER_REGISTERED_DEVICE_TYPE= 35100;
			public const int VALIDATION_VERIFICATION_WITH_OTHER_DEVICE_TYPE=35101;
			public const int SHAKE_MODE_CHANGE_TYPE = 35102;
			public const int CONTACT_TANGO_CUSTOMER_SUPPORT_TYPE = 35103;
			public const int EMAIL_CONTACT_SEARCH_TYPE = 35104;
			public const int PHONENUMBER_CONTACT_SEARCH_TYPE = 35105;
			public const int EMAIL_CONTACT_SEARCH_RESULT_TYPE = 35106;
			public const int PHONENUMBER_CONTACT_SEARCH_RESULT_TYPE = 35107;
			public const int DISPLAY_MESSAGE_NOTIFICATION_TYPE = 35108;
			
			public const int VALIDATION_CODE_INPUT_WAIT_RESULT_TYPE = 35109;
			public const int VALIDATION_CODE_REINPUT_WAIT_RESULT_TYPE = 35110;
			public const int VALIDATION_SEND_CODE_FAILED_TYPE = 35111;
			public const int ENTER_BACKGROUND_TYPE = 35112;
			
			public const int CALLEE_MISSED_CALL_TYPE = 35113;
			public const int SMS_RATE_LIMITED_TYPE = 35114;
			public const int CONTACT_SEARCH_RESULT_FOUND_SELF_TYPE = 35115;
			public const int DISPLAY_APP_LOG_TYPE = 35116;
			/// <summary>
			/// Highest Event code; with no cap constant, a new Event code only has to avoid the
			/// values already used.
			/// </summary>
			public const int DISPLAY_UNREAD_MISSED_CALL_NUMBER_TYPE = 35117;
            
			
        }
    }
}
