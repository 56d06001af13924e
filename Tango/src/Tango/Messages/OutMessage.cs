/*
 * Builds outgoing protocol-buffer messages that each carry a common header. MessageBase creates a
 * brilenix.xmpp Base holding a MessageDef.Message type code and a caller-supplied sequence id, and
 * each subclass constructor copies that Base into the payload builder it receives, then builds the
 * payload. The MessageBase constructor runs first, so MsgBase exists before the subclass body
 * calls SetBase. Callers then read MsgType and the serialized bytes through ISendableMessage;
 * since several subclasses share a payload type, the code in Base and MsgType is what tells them
 * apart.
 */
using Google.ProtocolBuffers;
using brilenix.xmpp;

namespace Tango.Messages
{
	/// <summary>
	/// Non-generic view over MessageBase, so code that only needs the type code and the serialized
	/// bytes does not need the two protocol-buffer type arguments.
	/// </summary>
	public abstract class ISendableMessage {
		public abstract int MsgType {
			get;
			protected set;
		}
		
		/// <summary>
		/// In MessageBase this is produced from MsgPayload, which already embeds the Base header,
		/// so the type code and sequence id travel inside the payload bytes.
		/// </summary>
		public abstract ByteString MsgByteString { get; }
	}
	
	/// <summary>
	/// The constraints tie TMessage and TBuilder to a generated lite message and its own builder,
	/// matching the generated pairs used below such as LoginPayload and LoginPayload.Builder.
	/// </summary>
	public abstract class MessageBase<TMessage, TBuilder> : ISendableMessage
		where TMessage : GeneratedMessageLite<TMessage, TBuilder>
		where TBuilder : Google.ProtocolBuffers.GeneratedBuilderLite<TMessage, TBuilder>
	{
		/// <summary>
		/// Runs before every subclass constructor body. Example: new MakeCallMessage(7, b) reaches
		/// here with msgType 30007 and seqId 7, so MsgType becomes 30007 and MsgBase gets type
		/// 30007 and sequence id 7.
		/// </summary>
		protected MessageBase(int msgType, long seqId) {
			// set message type
			MsgType = msgType;
			
			// common fields
            Base.Builder baseBuilder = Base.CreateBuilder();
            // The same code goes into the header and into MsgType, so the two match for every
            // subclass here, since none of them sets MsgType again.
            baseBuilder.SetType(msgType);
            baseBuilder.SetSequenceId(seqId);
			// Build turns the header builder into the Base message that each subclass passes to
			// SetBase on its payload builder.
			MsgBase = baseBuilder.Build();
		}
		
		/// <summary>
		/// Set only in the constructor above, so subclasses can read it but not replace it.
		/// </summary>
		public brilenix.xmpp.Base MsgBase {
			get; private set;
		}
		
		/// <summary>
		/// Overrides the abstract property with an auto-property; the protected setter lets the
		/// constructor above assign it.
		/// </summary>
		public override int MsgType {
			get; protected set;
		}
		
		public override ByteString MsgByteString {
			// Serializes on every read instead of caching, so each call yields a new ByteString;
			// if a subclass left MsgPayload unset, this throws a NullReferenceException.
			get { return MsgPayload.ToByteString(); }
		}
		
		/// <summary>
		/// Typed as the generic GeneratedMessageLite base rather than TMessage, so callers needing
		/// payload-specific fields must cast; each subclass assigns it in its constructor, after
		/// SetBase.
		/// </summary>
		public GeneratedMessageLite<TMessage, TBuilder> MsgPayload {
			get; protected set;
		}
	}
	
	/// <summary>
	/// Uses BackgroundPayload, while the foreground counterpart below uses its own
	/// PutAppInForegroundPayload type.
	/// </summary>
	public class PutAppInBackgroundMessage : MessageBase<BackgroundPayload, BackgroundPayload.Builder>
	{
		public PutAppInBackgroundMessage(long seqId, BackgroundPayload.Builder payloadBuilder) 
			: base(MessageDef.Message.PUT_APP_IN_BACKGROUND_TYPE, seqId) 
		{
			// SetBase must come before Build, because only the built payload is serialized and a
			// Base set afterwards would not reach the bytes; this also changes the caller's
			// builder.
			payloadBuilder.SetBase(MsgBase);
			// The built payload carries PUT_APP_IN_BACKGROUND_TYPE and the given seqId in its
			// header, and MsgByteString serializes it.
			MsgPayload = payloadBuilder.Build();
		}
	}
	
	/// <summary>
	/// Same three steps as above with PUT_APP_IN_FOREGROUND_TYPE (30086); it differs from the
	/// background message in both payload type and type code.
	/// </summary>
	public class PutAppInForegroundMessage : MessageBase<PutAppInForegroundPayload, PutAppInForegroundPayload.Builder>
	{
		public PutAppInForegroundMessage(long seqId, PutAppInForegroundPayload.Builder payloadBuilder)
			: base(MessageDef.Message.PUT_APP_IN_FOREGROUND_TYPE, seqId)
		{
			payloadBuilder.SetBase(MsgBase);
			MsgPayload = payloadBuilder.Build();
		}
	}

    /// <summary>
    /// Header type LOGIN_TYPE (30005) wrapped in a LoginPayload; any other fields come from what
    /// the caller set on the builder before passing it in.
    /// </summary>
    public class LoginMessage : MessageBase<LoginPayload, LoginPayload.Builder>
    {
        public LoginMessage(long seqId, LoginPayload.Builder payloadBuilder)
            : base(MessageDef.Message.LOGIN_TYPE, seqId){
            payloadBuilder.SetBase(MsgBase);
            MsgPayload = payloadBuilder.Build();
        }
    }
    
    /// <summary>
    /// RegisterUserPayload is shared by this class and the two personal-info classes below; only
    /// the header code (30043, 30029, 30021) distinguishes them.
    /// </summary>
    public class RegisterMessage : MessageBase<RegisterUserPayload, RegisterUserPayload.Builder>
    {
        public RegisterMessage(long seqId, RegisterUserPayload.Builder payloadBuilder)
            : base(MessageDef.Message.REGISTER_USER_TYPE, seqId) {
            payloadBuilder.SetBase(MsgBase);
            MsgPayload = payloadBuilder.Build();
        }
    }
    
    public class DisplayPersonalInfoMessage : MessageBase<RegisterUserPayload, RegisterUserPayload.Builder>
    {
        public DisplayPersonalInfoMessage(long seqId, RegisterUserPayload.Builder payloadBuilder)
            : base(MessageDef.Message.DISPLAY_PERSONALINFO_TYPE, seqId) {
            payloadBuilder.SetBase(MsgBase);
            MsgPayload = payloadBuilder.Build();
        }
    }
    
    public class SavePersonalInfoMessage : MessageBase<RegisterUserPayload, RegisterUserPayload.Builder>
    {
        public SavePersonalInfoMessage(long seqId, RegisterUserPayload.Builder payloadBuilder)
            : base(MessageDef.Message.SAVE_PERSONALINFO_TYPE, seqId) {
            payloadBuilder.SetBase(MsgBase);
            MsgPayload = payloadBuilder.Build();
        }
    }
    
    /// <summary>
    /// OptionalPayload is shared by seven classes here: this one, AcknowledgeCallError,
    /// RequestFilterContact, ContactsDisplayMain, AllowAccessAddressBook, RequestCallLog and
    /// RequestFAQ.
    /// </summary>
    public class EndStateNoChangeMessage : MessageBase<OptionalPayload, OptionalPayload.Builder>
    {
        public EndStateNoChangeMessage(long seqId, OptionalPayload.Builder payloadBuilder)
            : base(MessageDef.Message.END_STATE_NO_CHANGE_TYPE, seqId) {
            payloadBuilder.SetBase(MsgBase);
            MsgPayload = payloadBuilder.Build();
        }
    }

    /// <summary>
    /// MediaSessionPayload carries seven messages here (make, accept, reject, clear missed, add
    /// video, remove video, terminate), so a receiver cannot tell them apart by payload type
    /// without the Base type code.
    /// </summary>
    public class MakeCallMessage : MessageBase<MediaSessionPayload, MediaSessionPayload.Builder>
    {
        public MakeCallMessage(long seqId, MediaSessionPayload.Builder payloadBuilder) 
            : base(MessageDef.Message.MAKE_CALL_TYPE, seqId) {
            payloadBuilder.SetBase(MsgBase);
            MsgPayload = payloadBuilder.Build();
        }
    }
    
    public class AcceptCallMessage : MessageBase<MediaSessionPayload, MediaSessionPayload.Builder>
    {
        public AcceptCallMessage(long seqId, MediaSessionPayload.Builder payloadBuilder) 
            : base(MessageDef.Message.ACCEPT_CALL_TYPE, seqId) {
            payloadBuilder.SetBase(MsgBase);
            MsgPayload = payloadBuilder.Build();
        }
    }
    
    public class RejectCallMessage : MessageBase<MediaSessionPayload, MediaSessionPayload.Builder>
    {
        public RejectCallMessage(long seqId, MediaSessionPayload.Builder payloadBuilder) 
            : base(MessageDef.Message.REJECT_CALL_TYPE, seqId) {
            payloadBuilder.SetBase(MsgBase);
            MsgPayload = payloadBuilder.Build();
        }
    }
    
    /// <summary>
    /// Uses the same payload as the call messages, but with CLEAR_MISSED_CALL_TYPE (30079), a code
    /// from the later part of the Message range.
    /// </summary>
    public class ClearMissedCallMessage : MessageBase<MediaSessionPayload, MediaSessionPayload.Builder>
    {
        public ClearMissedCallMessage(long seqId, MediaSessionPayload.Builder payloadBuilder) 
            : base(MessageDef.Message.CLEAR_MISSED_CALL_TYPE, seqId) {
            payloadBuilder.SetBase(MsgBase);
            MsgPayload = payloadBuilder.Build();
        }
    }
    
    public class AcknowledgeCallErrorMessage : MessageBase<OptionalPayload, OptionalPayload.Builder>
    {
        public AcknowledgeCallErrorMessage(long seqId, OptionalPayload.Builder payloadBuilder) 
            : base(MessageDef.Message.ACKNOWLEDGE_CALLERROR_TYPE, seqId) {
            payloadBuilder.SetBase(MsgBase);
            MsgPayload = payloadBuilder.Build();
        }
    }
    
    public class AddVideoMessage : MessageBase<MediaSessionPayload, MediaSessionPayload.Builder>
    {
        public AddVideoMessage(long seqId, MediaSessionPayload.Builder payloadBuilder) 
            : base(MessageDef.Message.ADD_VIDEO_TYPE, seqId) {
            payloadBuilder.SetBase(MsgBase);
            MsgPayload = payloadBuilder.Build();
        }
    }
    
	/// <summary>
	/// AudioControlPayload is used only by this class in this file, with AUDIO_CONTROL_TYPE
	/// (30033).
	/// </summary>
	public class AudioControlMessage : MessageBase<AudioControlPayload, AudioControlPayload.Builder>
	{
		public AudioControlMessage(long seqId, AudioControlPayload.Builder payloadBuilder) 
			: base(MessageDef.Message.AUDIO_CONTROL_TYPE, seqId) {
			payloadBuilder.SetBase(MsgBase);
            MsgPayload = payloadBuilder.Build();
		}
	}
    
	public class RequestFilterContactMessage : MessageBase<OptionalPayload, OptionalPayload.Builder>
	{
		public RequestFilterContactMessage(long seqId, OptionalPayload.Builder payloadBuilder) 
			: base(MessageDef.Message.REQUEST_FILTER_CONTACT_TYPE, seqId) {
			payloadBuilder.SetBase(MsgBase);
			MsgPayload = payloadBuilder.Build();
		}
	}
   
    public class ContactsDisplayMainMessage : MessageBase<OptionalPayload, OptionalPayload.Builder>
    {
        public ContactsDisplayMainMessage(long seqId, OptionalPayload.Builder payloadBuilder)
            : base(MessageDef.Message.CONTACTS_DISPLAY_MAIN_TYPE, seqId) {
            payloadBuilder.SetBase(MsgBase);
            MsgPayload = payloadBuilder.Build();
        }
    }
    
    public class DisplaySettingsMessage : MessageBase<DisplaySettingsPayload, DisplaySettingsPayload.Builder>
    {
        public DisplaySettingsMessage(long seqId, DisplaySettingsPayload.Builder payloadBuilder)
            : base(MessageDef.Message.DISPLAY_SETTINGS_TYPE, seqId) {
            payloadBuilder.SetBase(MsgBase);
            MsgPayload = payloadBuilder.Build();
        }
    }
	
    public class AllowAccessAddressBookMessage : MessageBase<OptionalPayload, OptionalPayload.Builder>
    {
		public AllowAccessAddressBookMessage(long seqId, OptionalPayload.Builder payloadBuilder) 
			: base(MessageDef.Message.ALLOW_ACCESS_ADDRESSBOOK_TYPE, seqId) {
			payloadBuilder.SetBase(MsgBase);
			MsgPayload = payloadBuilder.Build();
		}
    }
	
    /// <summary>
    /// Sends INVITE_CONTACT_TYPE (30090) with a ContactsPayload; whatever contact data the caller
    /// set on the builder travels alongside the header.
    /// </summary>
    public class InviteContactMessage : MessageBase<ContactsPayload, ContactsPayload.Builder>
    {
        public InviteContactMessage(long seqId, ContactsPayload.Builder payloadBuilder) 
            : base(MessageDef.Message.INVITE_CONTACT_TYPE, seqId) {
            payloadBuilder.SetBase(MsgBase);
            MsgPayload = payloadBuilder.Build();
        }
    }
   
    public class RemoveVideoMessage : MessageBase<MediaSessionPayload, MediaSessionPayload.Builder>
    {
        public RemoveVideoMessage(long seqId, MediaSessionPayload.Builder payloadBuilder) 
            : base(MessageDef.Message.REMOVE_VIDEO_TYPE, seqId) {
            payloadBuilder.SetBase(MsgBase);
            MsgPayload = payloadBuilder.Build();
        }
    }
    
    public class TerminateCallMessage : MessageBase<MediaSessionPayload, MediaSessionPayload.Builder>
    {
        public TerminateCallMessage(long seqId, MediaSessionPayload.Builder payloadBuilder) 
            : base(MessageDef.Message.TERMINATE_CALL_TYPE, seqId) {
            payloadBuilder.SetBase(MsgBase);
            MsgPayload = payloadBuilder.Build();
        }
    }
    
    public class RequestCallLogMessage : MessageBase<OptionalPayload, OptionalPayload.Builder>
    {
        public RequestCallLogMessage(long seqId, OptionalPayload.Builder payloadBuilder) 
            : base(MessageDef.Message.REQUEST_CALL_LOG_TYPE, seqId) {
            payloadBuilder.SetBase(MsgBase);
            MsgPayload = payloadBuilder.Build();
        }
    }
    
    /// <summary>
    /// DELETE_CALL_LOG_TYPE (30092) uses a DeleteCallEntriesPayload, while the request for the log
    /// (30091) uses OptionalPayload.
    /// </summary>
    public class DeleteCallLogMessage : MessageBase<DeleteCallEntriesPayload, DeleteCallEntriesPayload.Builder>
    {
        public DeleteCallLogMessage(long seqId, DeleteCallEntriesPayload.Builder payloadBuilder) 
            : base(MessageDef.Message.DELETE_CALL_LOG_TYPE, seqId) {
            payloadBuilder.SetBase(MsgBase);
            MsgPayload = payloadBuilder.Build();
        }
    }
    
    /// <summary>
    /// The class name does not match its code: it sends UPDATE_DEVICE_TOKEN_TYPE (30088), so look
    /// for that constant when tracing device-token updates.
    /// </summary>
    public class TangoDeviceTokenMessage : MessageBase<TangoDeviceTokenPayload, TangoDeviceTokenPayload.Builder>
    {
		public TangoDeviceTokenMessage(long seqId, TangoDeviceTokenPayload.Builder payloadBuilder) 
			: base(MessageDef.Message.UPDATE_DEVICE_TOKEN_TYPE, seqId) {
			payloadBuilder.SetBase(MsgBase);
			MsgPayload = payloadBuilder.Build();
		}
    }
    
    /// <summary>
    /// Uses REQUEST_PHONE_FORMATTING (30084), the one Message code without a _TYPE suffix.
    /// </summary>
    public class RequestPhoneFormattingMessage : MessageBase<RequestPhoneFormattingPayload, RequestPhoneFormattingPayload.Builder>
    {
		public RequestPhoneFormattingMessage(long seqId, RequestPhoneFormattingPayload.Builder payloadBuilder) 
			: base(MessageDef.Message.REQUEST_PHONE_FORMATTING, seqId) {
			payloadBuilder.SetBase(MsgBase);
			MsgPayload = payloadBuilder.Build();
		}
    }
    
    /// <summary>
    /// This class and LoginNotificationMessage share LoginCallPayload and differ only in code,
    /// 30001 versus 30002.
    /// </summary>
    public class LoginNotificationUserAcceptedMessage : MessageBase<LoginCallPayload, LoginCallPayload.Builder>
    {
		public LoginNotificationUserAcceptedMessage(long seqId, LoginCallPayload.Builder payloadBuilder) 
			: base(MessageDef.Message.LOGIN_NOTIFICATION_USER_ACCEPTED_TYPE, seqId) {
			payloadBuilder.SetBase(MsgBase);
			MsgPayload = payloadBuilder.Build();
		}
    }
   
    public class LoginNotificationMessage : MessageBase<LoginCallPayload, LoginCallPayload.Builder>
    {
        public LoginNotificationMessage(long seqId, LoginCallPayload.Builder payloadBuilder) 
            : base(MessageDef.Message.LOGIN_NOTIFICATION_TYPE, seqId) {
            payloadBuilder.SetBase(MsgBase);
            MsgPayload = payloadBuilder.Build();
        }
    }
    
    /// <summary>
    /// Sends RECEIVED_PUSH_NOTIFICATION_TYPE (30004) with a PushNotificationPayload filled in by
    /// the caller.
    /// </summary>
    public class ReceivePushNotificationMessage : MessageBase<PushNotificationPayload, PushNotificationPayload.Builder>
    {
        public ReceivePushNotificationMessage(long seqId, PushNotificationPayload.Builder payloadBuilder)
            : base(MessageDef.Message.RECEIVED_PUSH_NOTIFICATION_TYPE, seqId)
        {
            payloadBuilder.SetBase(MsgBase);
            MsgPayload = payloadBuilder.Build();
        }
    }

    /// <summary>
    /// The message is used for switching between rear and front cameras.
    /// </summary>
    public class SwitchCameraMessage : MessageBase<SwitchCameraPayload, SwitchCameraPayload.Builder>
    {
        /// <summary>
        /// Header type is SWITCH_CAMERA_TYPE (30077); the payload content is whatever the caller
        /// set on the SwitchCameraPayload builder.
        /// </summary>
        public SwitchCameraMessage(long seqId, SwitchCameraPayload.Builder payloadBuilder)
            : base(MessageDef.Message.SWITCH_CAMERA_TYPE, seqId)
        {
            payloadBuilder.SetBase(MsgBase);
            MsgPayload = payloadBuilder.Build();
        }
    }
	
    /// <summary>
    /// Like every class above, it adds no members beyond the constructor, so a new message needs a
    /// Message code and a subclass that follows the same steps: base constructor, SetBase, Build.
    /// </summary>
    public class RequestFAQMessage : MessageBase<OptionalPayload, OptionalPayload.Builder>
    {
        public RequestFAQMessage(long seqId, OptionalPayload.Builder payloadBuilder) 
            : base(MessageDef.Message.REQUEST_FAQ_TYPE, seqId) {
            payloadBuilder.SetBase(MsgBase);
            MsgPayload = payloadBuilder.Build();
        }
    }
	
}
