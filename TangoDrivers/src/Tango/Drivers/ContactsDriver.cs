using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows;
using System.Windows.Media.Imaging;
using Google.ProtocolBuffers;
using Microsoft.Phone.UserData;
using ImageTools;
using ImageTools.IO;
using ImageTools.IO.Bmp;
using ImageTools.IO.Gif;
using ImageTools.IO.Png;
using Tango.Toolbox;
using Tango.Messages;
using brilenix.xmpp;
using System.Linq;

namespace Tango.Drivers
{
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public class ContactsDriver : IContactsDriver
    {
        /// <summary>
        /// Set from when the all-contacts search is queued until it completes, so a second request
        /// waits for the buffered result instead of starting another search.
        /// </summary>
        private volatile bool _isContactSearching = false;
        /// <summary>
        /// Set when a full load was put off until the UI starts or a call ends; the deferred
        /// callbacks check it and clear it once the search has been kicked off.
        /// </summary>
        private volatile bool _isRequireContactLoad = false;
        /// <summary>
        /// The last full payload, kept so later requests can resend it without searching the
        /// address book again. Guarded by _contactsBufferLock when read or cleared.
        /// </summary>
        private ContactsPayload _contactsBuffer = null;
        private object _contactsBufferLock = new object();

        public delegate void OnUserDataReadyDelegate(Microsoft.Phone.UserData.Contact user);
        public delegate void OnUserPhotoReadyDelegate(BitmapImage loadedPhoto, string displayName);

        public ContactsDriver()
        {
            IsContactsLoaded = false;
        }

        /// <summary>
        /// Drops the cached payload so the next GetAllContacts runs a fresh search of the address
        /// book.
        /// </summary>
        public void ClearContactsBuffer()
        {
            lock (_contactsBufferLock)
            {
                _contactsBuffer = null;
            }
        }

        #region IContactsDriver Members

        public IContactsDriverConnector ContactsDriverConnector
        {
            get;
            set;
        }

        public bool IsContactsLoaded
        {
            get;
            private set;
        }

        public event OnUserDataReadyDelegate OnUserDataReady;
        private Microsoft.Phone.UserData.Contact _userData = null;
        /// <summary>
        /// The owner's own address book entry, found by matching the subscriber number. Listeners
        /// are told on the UI dispatcher, and only when the value changes to a non-null contact.
        /// </summary>
        public Microsoft.Phone.UserData.Contact UserData
        {
            get
            {
                return _userData;
            }
            private set
            {
                if (_userData != value)
                {
                    _userData = value;
                    if (_userData != null
                        && OnUserDataReady != null
                        && Deployment.Current != null
                        && Deployment.Current.Dispatcher != null)
                    {
                        Deployment.Current.Dispatcher.BeginInvoke(
                            new OnUserDataReadyDelegate(OnUserDataReady), 
                            new object[] { _userData});
                    }
                }
            }
        }

        /// <summary>
        /// Looks up the phone contact behind a service contact and hands its photo and phone
        /// display name to the callback. The phone number is used as the search key first, then the
        /// email. When there is no usable key or the search cannot start, the callback gets (null,
        /// null) right away on the calling thread.
        /// </summary>
        public void QueryPhotoByContactAsync(brilenix.xmpp.Contact tangoContact, OnUserPhotoReadyDelegate OnUserPhotoReady)
        {
            Logger.Trace("[ContactsDriver::QueryPhotoByContactAsync] start");
            if (tangoContact != null)
            {
                Logger.Trace("[ContactsDriver::QueryPhotoByContactAsync] tango contact info : " 
                    + "first name = " + tangoContact.Firstname 
                    + " last name = " + tangoContact.Lastname 
                    + " phone number is " + tangoContact.PhoneNumber.SubscriberNumber 
                    + " email is " + tangoContact.Email);
                FilterKind filterKindToSearch = FilterKind.None;
                string queryKey = string.Empty;
                if (!string.IsNullOrEmpty(tangoContact.PhoneNumber.SubscriberNumber))
                {
                    queryKey = tangoContact.PhoneNumber.SubscriberNumber;
                    filterKindToSearch = FilterKind.PhoneNumber;
                }
                else if (!string.IsNullOrEmpty(tangoContact.Email))
                {
                    queryKey = tangoContact.Email;
                    filterKindToSearch = FilterKind.EmailAddress;
                }
                if (!string.IsNullOrEmpty(queryKey))
                {
                    Logger.Trace("[ContactsDriver::QueryPhotoByContactAsync] query key = " + queryKey + " filter kind = " + filterKindToSearch.ToString());
                    try
                    {
                        Contacts contacts = new Contacts();
                        // The lambda captures the caller's callback, so each search reports to its
                        // own requester. The service contact goes in as the search state so the
                        // result can be checked against it.
                        contacts.SearchCompleted += (object o, ContactsSearchEventArgs e) => { OnPhotoQueryCompleted(o, e, OnUserPhotoReady);};
                        contacts.SearchAsync(
                            queryKey,
                            filterKindToSearch,
                            tangoContact);
                    }
                    catch (Exception ex)
                    {
                        Logger.Trace("query photo failed with error: " + ex.Message);
                        NotifyPhotoQueryFailed(OnUserPhotoReady);
                    }
                }
                else
                {
                    NotifyPhotoQueryFailed(OnUserPhotoReady);
                }
            }
            else
            {
                NotifyPhotoQueryFailed(OnUserPhotoReady);
            }
        }

        private void NotifyPhotoQueryFailed(OnUserPhotoReadyDelegate OnUserPhotoReady)
        {
            OnUserPhotoReady(null, null);
        }

        /// <summary>
        /// The photo is returned only when exactly one result passes VerifyContactSearchResult. A
        /// second match sets it back to null. The display name is returned only when every result
        /// has the same one; if they differ it is null. Empty names count as equal to empty names.
        /// </summary>
        private void OnPhotoQueryCompleted(object sender, ContactsSearchEventArgs e, OnUserPhotoReadyDelegate onUserPhotoReady)
        {
            brilenix.xmpp.Contact tangoContact = e.State as brilenix.xmpp.Contact;
            BitmapImage result = null;
            bool shouldReturnResult = false;
            string displayNameInPhone = null;

            if ((e != null)
                && (e.Results != null)
                && (tangoContact != null))
            {
                var contactIterator = e.Results.GetEnumerator();
                if (contactIterator != null)
                {
                    while (contactIterator.MoveNext())
                    {
                        if (contactIterator.Current != null 
                            && VerifyContactSearchResult(contactIterator.Current, tangoContact))
                        {
                            // A second verified match makes the photo ambiguous, so no photo is
                            // returned.
                            if (shouldReturnResult)
                            {
                                result = null;
                                break;
                            }

                            using (Stream picture = contactIterator.Current.GetPicture())
                            {
                                result = DecodeUserPhotoFromStream(picture);
                            }
                            shouldReturnResult = true;
                        }
                    }
                    // Reset the iterator
                    contactIterator.Reset();
                    // Calculate display name
                    while (contactIterator.MoveNext())
                    {
                        if (contactIterator.Current != null)
                        {
                            if (displayNameInPhone == null)
                            {
                                if (!string.IsNullOrEmpty(contactIterator.Current.DisplayName))
                                {
                                    displayNameInPhone = contactIterator.Current.DisplayName;
                                }
                                else
                                {
                                    displayNameInPhone = string.Empty;
                                }
                            }
                            else
                            {
                                // Check if the display name is the same as the previous one
                                if (!string.IsNullOrEmpty(contactIterator.Current.DisplayName)
                                    || !string.IsNullOrEmpty(displayNameInPhone))
                                {
                                    // When the first name seen was empty and this one is
                                    // non-empty, the two differ and the shared name is dropped.
                                    if (!displayNameInPhone.Equals(contactIterator.Current.DisplayName))
                                    {
                                        displayNameInPhone = null;
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // The callback always runs on the UI dispatcher, even when nothing matched, so the
            // caller always gets an answer.
            if (Deployment.Current != null
                && Deployment.Current.Dispatcher != null
                && onUserPhotoReady != null)
            {
                Deployment.Current.Dispatcher.BeginInvoke(
                        onUserPhotoReady,
                        new object[] { result, displayNameInPhone });
            }
        }

        /// <summary>
        /// A native contact matches when its display name contains both the first and last name,
        /// each only if given, and one of its emails equals the given email exactly
        /// (case-sensitive). Fields that are empty on the source contact are not checked.
        /// </summary>
        private bool VerifyContactSearchResult(Microsoft.Phone.UserData.Contact nativeContact, brilenix.xmpp.Contact sourceContact)
        {
            Logger.Trace("[ContactsDriver::VerifyContactSearchResult] start");
            if (nativeContact == null || sourceContact == null)
            {
                return false;
            }

            // This is a substring test, so a first name of "Al" also matches "Alice".
            if (!string.IsNullOrEmpty(sourceContact.Firstname) ) 
            {
                if (string.IsNullOrEmpty(nativeContact.DisplayName) 
                    || !nativeContact.DisplayName.Contains(sourceContact.Firstname))
                {
                    Logger.Trace("[ContactsDriver::VerifyContactSearchResult] first name does not match!");
                    return false;
                }
            }

            if (!string.IsNullOrEmpty(sourceContact.Lastname))
            {
                if (string.IsNullOrEmpty(nativeContact.DisplayName)
                    || !nativeContact.DisplayName.Contains(sourceContact.Lastname))
                {
                    Logger.Trace("[ContactsDriver::VerifyContactSearchResult] last name does not match!");
                    return false;
                }
            }

            if (!string.IsNullOrEmpty(sourceContact.Email))
            {
                if (nativeContact.EmailAddresses == null)
                {
                    Logger.Trace("[ContactsDriver::VerifyContactSearchResult] email address does not match!");
                    return false;
                }

                bool isMatchFound = false;
                var iterator = nativeContact.EmailAddresses.GetEnumerator();
                while (iterator.MoveNext())
                {
                    if (sourceContact.Email.Equals(iterator.Current.EmailAddress))
                    {
                        isMatchFound = true;
                    }
                }
                if (!isMatchFound)
                {
                    Logger.Trace("[ContactsDriver::VerifyContactSearchResult] email name does not match!");
                    return false;
                }
            }

            Logger.Trace("[ContactsDriver::VerifyContactSearchResult] result matches source contact");
            return true;
        }


        /// <summary>
        /// Ids are built as GetHashCode() + 1, so they can also come out zero or negative.
        /// </summary>
        public static bool IsValidDeviceContactId(int deviceContactId)
        {
            return deviceContactId > 0;
        }

        /// <summary>
        /// Decodes the stored photo stream for a contact from the last full load each time this is
        /// called. It returns defaultResult when there is no stored photo or decoding fails.
        /// </summary>
        public BitmapImage GetPhotoByDeviceContactId(int deviceContactId, BitmapImage defaultResult = null)
        {
            if (_contactPhotoMap == null || !_contactPhotoMap.ContainsKey(deviceContactId))
            {
                return defaultResult;
            }

            Stream photoStream = _contactPhotoMap[deviceContactId];
            return DecodeUserPhotoFromStream(photoStream, deviceContactId, defaultResult);
        }

        /// <summary>
        /// Checks the first bytes: a "GIF89a" header, or "BM" for bitmaps. Those two formats are
        /// re-encoded to PNG before loading. Everything else goes straight to BitmapImage. Other
        /// GIF headers such as GIF87a fall through to the direct load.
        /// </summary>
        private BitmapImage DecodeUserPhotoFromStream(Stream rawStream, int deviceContactId = 0, BitmapImage defaultResult = null)
        {
            if (rawStream == null)
            {
                return defaultResult;
            }

            bool isGifFile = (rawStream.Length > 6
                && rawStream.ReadByte() == 0x47 && rawStream.ReadByte() == 0x49 && rawStream.ReadByte() == 0x46 // G I F
                && rawStream.ReadByte() == 0x38 && rawStream.ReadByte() == 0x39 // 8 9
                && rawStream.ReadByte() == 0x61);                               // a
            // The header check reads bytes from the stream, so it has to go back to the start
            // before the next check and before decoding.
            rawStream.Position = 0;
            bool isBitmapFile = !isGifFile && (rawStream.Length > 2
                && rawStream.ReadByte() == 0x42 && rawStream.ReadByte() == 0x4D);
            rawStream.Position = 0;


            if (isGifFile)
            {
                Logger.Trace("Found a GIF file! id = " + deviceContactId + " name = " + GetDisplayNameByDeviceContactId(deviceContactId));
                IImageDecoder gifDecoder = new GifDecoder();
                return ConvertBitmapToPNGFormat(deviceContactId, rawStream, gifDecoder, defaultResult);
            }
            else if (isBitmapFile)
            {
                Logger.Trace("Found a BMP file! id = " + deviceContactId + " name = " + GetDisplayNameByDeviceContactId(deviceContactId));
                IImageDecoder bmpDecoder = new BmpDecoder();
                return ConvertBitmapToPNGFormat(deviceContactId, rawStream, bmpDecoder, defaultResult);
            }

            // If come here, the input is either a PNG bitmap or an unknown format, just go ahead.
            // NOTE: Load a BitmapImage from an arbitrary stream is an expensive operation.

            return LoadBitmap(deviceContactId, rawStream, defaultResult);
        }

        /// <summary>
        /// Decodes with the given decoder and re-encodes as PNG into memory, then loads that. It
        /// returns defaultResult if decoding or encoding throws.
        /// </summary>
        private BitmapImage ConvertBitmapToPNGFormat(int deviceContactId, Stream rawStream, IImageDecoder decoder, BitmapImage defaultResult = null)
        {
            if (rawStream == null)
            {
                return defaultResult;
            }

            ExtendedImage image = new ExtendedImage();
            IImageEncoder encoder = new PngEncoder();
            // The new PNG stream is rewound before LoadBitmap.
            MemoryStream newStream = new MemoryStream();
            try
            {
                decoder.Decode(image, rawStream);
                rawStream.Position = 0;
                encoder.Encode(image, newStream);
                newStream.Position = 0;
            }
            catch (Exception)
            {
                Logger.Trace("Failed to convert a bitmap, device contact Id = " + deviceContactId + " name = " + GetDisplayNameByDeviceContactId(deviceContactId));
                return defaultResult;
            }
            return LoadBitmap(deviceContactId, newStream, defaultResult);
        }

        private BitmapImage LoadBitmap(int deviceContactId, Stream stream, BitmapImage defaultResult = null)
        {
            BitmapImage bitmapResult =  new BitmapImage();
            if (stream == null)
            {
                return defaultResult;
            }
            try
            {
                bitmapResult.SetSource(stream);
                return bitmapResult;
            }
            catch (Exception)
            {
                Logger.Trace("Failed to load a bitmap, device contact Id = " + deviceContactId + " name = " + GetDisplayNameByDeviceContactId(deviceContactId));
                return defaultResult;
            }
        }

        public string GetDisplayNameByDeviceContactId(int deviceContactId, string defaultResult = null)
        {
            if (_contactDisplayNameMap == null || !_contactDisplayNameMap.ContainsKey(deviceContactId))
            {
                return defaultResult;
            }
            return _contactDisplayNameMap[deviceContactId];
        }

        void IContactsDriver.GetAllContacts()
        {
            GetAllContactsImpl(true);
        }

        /// <summary>
        /// Decides whether a fresh address book search is needed. It returns false when a cached
        /// payload was just resent, when a search is already running, or when the load has been put
        /// off. The load is put off until the UI starts, or until the call ends when the app was
        /// launched from a push, because a contacts search fails while a PhoneCallTask is active.
        /// </summary>
        private bool CheckIsSearchRequired(bool checkUIState)
        {
            ContactsPayload.Builder builder = null;
            lock (_contactsBufferLock)
            {
                if (_contactsBuffer != null)
                {
                    // The builder is copied inside the lock, but sending happens outside it so the
                    // connector call does not hold the lock.
                    builder = _contactsBuffer.ToBuilder();
                }
            }
            if (builder != null)
            {
                Logger.Trace(string.Format("Use buffered contacts, contacts count = {0}.", builder.ContactsCount));
                SendAllContacts(builder, true, false);
                return false;
            }

            if (_isContactSearching)
            {
                Logger.Trace("A search is running, just return for the result.");
                return false;
            }
            
            // UIManager is related with UI and provided by App.cs interface
            // should be null in background audio agent
            if (checkUIState && DriversManager.Instance.UIManager != null && !IsContactsLoaded)
            {
                if (_isRequireContactLoad)
                {
                    Logger.Trace("A search is waiting for callback, just return for the result.");
                    return false;
                }

                // No value yet means the UI has not decided how it started. If the callback
                // registration fails, the code goes on and searches now.
                if (!DriversManager.Instance.UIManager.IsAppStartFromPush().HasValue)
                {
                    Logger.Trace("UI is not started, wait for it to start contact search.");
                    if (DriversManager.Instance.UIManager.ResigerUIStartedCallback(OnUIStarted, true))
                    {
                        _isRequireContactLoad = true;
                        return false;
                    }
                }
                else if (DriversManager.Instance.UIManager.IsAppStartFromPush() == true)
                {
                    Logger.Trace("App started from push, pause the search until call ended.");
                    DriversManager.Instance.UIManager.ResigerCallEndedCallback(OnCallEnded, true);
                    _isRequireContactLoad = true;
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// checkUIState is false when this is called again from the deferred callbacks, so it does
        /// not defer a second time.
        /// </summary>
        private void GetAllContactsImpl(bool checkUIState)
        {
            if (!CheckIsSearchRequired(checkUIState))
            {
                return;
            }

            // Use thread pool to avoid the native memory leak
            // Call has not finished here, just trigger the asynchronous call.
            // NOTE: Can not send SearchAsync directly, because Microsoft.Phone.UserData.Contacts 
            // may invokes window UI thread safe function "Dispatcher::BeginInvoke" internally. 
            // So need to put it in an background thread.
            _isContactSearching = true;
            ThreadPool.QueueUserWorkItem(o =>
            {
                try
                {
                    // Can not call this function during an PhoneCallTask is running. Or you may get an InvalidOperationException
                    // because we use a thread pool, so we can not control the real time this call run. 
                    Logger.Trace("Call Microsoft.Phone.UserData.Contacts to get all contacts.");
                    Contacts contacts = new Contacts();
                    contacts.SearchCompleted += OnGetAllContactsCompleted;
                    contacts.SearchAsync(string.Empty, FilterKind.None, null);
                }
                catch (Exception ex)
                {
                    // When the search cannot be started, an empty payload is still reported with
                    // result false, so the caller is not left waiting.
                    _isContactSearching = false;
                    Logger.Trace("Search contacts failed with error: " + ex.Message);
                    SendAllContacts(ContactsPayload.CreateBuilder(), false, false);
                }
            });
        }

        private void OnCallEnded()
        {
            if (DriversManager.Instance.UIManager != null)
            {
                DriversManager.Instance.UIManager.ResigerCallEndedCallback(OnCallEnded, false);
            }
            if (_isRequireContactLoad)
            {
                Logger.Trace("Call has ended, start the searching.");
                GetAllContactsImpl(false);
                // The flag is cleared only after the search has been queued.
                _isRequireContactLoad = false;
            }
        }

        private void OnUIStarted()
        {
            if (DriversManager.Instance.UIManager != null)
            {
                DriversManager.Instance.UIManager.ResigerUIStartedCallback(OnUIStarted, false);
            }
            if (_isRequireContactLoad)
            {
                // The start mode is checked again here, since the UI may report a push start only
                // once it is running.
                if (DriversManager.Instance.UIManager.IsAppStartFromPush() == false)
                {
                    Logger.Trace("UI has started normally, try to start the loading.");
                    GetAllContactsImpl(false);
                    _isRequireContactLoad = false;
                }
                else 
                {
                    // Can not call this function when an PhoneCallTask is runing. Or you may get an InvalidOperationException.
                    // System.InvalidOperationException was unhandled by user code
                    // HResult = -2147483630
                    // Message = Starting contacts search offers is not allowed when an active PhoneCallTask exists.
                    // Source = Microsoft.Phone.UserData
                    // StackTrace:
                    //    at Microsoft.Phone.UserData.Contacts.Search(String filterText, FilterKind kind, Object filterData)
                    // InnerException:
                    if (DriversManager.Instance.UIManager != null)
                    {
                        Logger.Trace("UI has started from push, wait for the call end to start the loading.");
                        DriversManager.Instance.UIManager.ResigerCallEndedCallback(OnCallEnded, true);
                    }
                    else
                    {
                        Logger.Trace("Error: UI has started from push, but UIManager is missing, just start to load contact.");
                        GetAllContactsImpl(false);
                        _isRequireContactLoad = false;
                    }
                }
            }
        }

        private PhoneType ConvertToPhoneType(PhoneNumberKind kind)
        {
            PhoneType t = PhoneType.GENERIC;
            switch(kind)
            {
                case(PhoneNumberKind.Home):
                    t = PhoneType.HOME;
                    break;
                case(PhoneNumberKind.Mobile):
                    t = PhoneType.MOBILE;
                    break;
                case(PhoneNumberKind.Work):
                case(PhoneNumberKind.Company):
                    t = PhoneType.WORK;
                    break;
                default:
                    t = PhoneType.GENERIC;
                    break;
            }
            return t;
        }

        /// <summary>
        /// Rebuilds the whole payload, the photo map and the name map from a full search, and
        /// detects the owner's entry. A native contact with N phones and M emails is sent as max(N,
        /// M) payload contacts, at least one. All of them share one device id, and phone i is
        /// paired with email i. Example: 2 phones and 1 email give two entries, (P1,E1) and (P2, no
        /// email).
        /// </summary>
        public void OnGetAllContactsCompleted(object sender, ContactsSearchEventArgs e)
        {
            _isContactSearching = false;
            // Reset first so the owner's entry is searched for again; the UserData setter only
            // fires on a non-null change.
            UserData = null;
            if (_contactPhotoMap != null)
            {
                foreach (Stream oldPhotoStream in _contactPhotoMap.Values)
                {
                    oldPhotoStream.Dispose();
                }
            }
            _contactPhotoMap = new Dictionary<int, Stream>();
            _contactDisplayNameMap = new Dictionary<int, string>();

            string subscriberNum = string.Empty;
            if (!string.IsNullOrEmpty(DriversManager.Instance.DevInfoDriver.SubscriberNumber))
            {
                subscriberNum = DriversManager.Instance.DevInfoDriver.SubscriberNumber;
            }

            ContactsPayload.Builder contactsPayloadBuilder = ContactsPayload.CreateBuilder();
            int rawAccountCount = 0;
            var iterator = (e.Results != null) ? e.Results.GetEnumerator() : null;
            int displayAccountCount = 0;
            if (iterator != null)
            {
                while (iterator.MoveNext())
                {
                    rawAccountCount++;
                    var rawPhone = iterator.Current;

                    // Move all used phone numbers into a list of <Microsoft.Phone.UserData.ContactPhoneNumber>
                    List<ContactPhoneNumber> currentPhones = new List<ContactPhoneNumber>();
                    var phoneNumIterator = rawPhone.PhoneNumbers.GetEnumerator();
                    while (phoneNumIterator.MoveNext())
                    {
                        currentPhones.Add(phoneNumIterator.Current);

                        // If user data is not found, judge if contact contains subscriber number
                        // NOTE: The device subscriber number may not match the format of subscribers from firmware.
                        // This is not recommanded, using native function Microsoft.Phone.UserData.Contacts here is incorrect in nature.
                        // Because the device subscriber number is stored by phone manufacturer, and I can only get a contact user info from native API.
                        // If the native API does not contains the user info, we will never know if this contact is the "user"
                        if (UserData == null)
                        {
                            if (!string.IsNullOrEmpty(phoneNumIterator.Current.PhoneNumber))
                            {
                                // For locale number, the number in native API format starts with '+'
                                if ( (phoneNumIterator.Current.PhoneNumber[0] == '+' && phoneNumIterator.Current.PhoneNumber.Substring(1).Equals(subscriberNum))
                                // For non-locale number, the number in native API format has no '+'
                                    || (phoneNumIterator.Current.PhoneNumber[0] != '+' && phoneNumIterator.Current.PhoneNumber.Equals(subscriberNum)))
                                {
                                    UserData = rawPhone;
                                    Logger.Trace("Found subscriber information");
                                }
                            }
                        }
                    }
                    // Move all used phone addresses into a list of <Microsoft.Phone.UserData.ContactEmailAddress>
                    List<ContactEmailAddress> currentEmails = new List<ContactEmailAddress>();
                    var emailIterator = rawPhone.EmailAddresses.GetEnumerator();
                    while (emailIterator.MoveNext())
                    {
                        currentEmails.Add(emailIterator.Current);
                    }
                    // NOTE: the data for one Microsoft.Phone.UserData is data[0] for phone, data[1] for email.
                    // If the original phone number is more than one, we need to duplicate tango contact id.
                    // But this may result in "missing contact information" problems when the account has many phone numbers.
                    // For example, contact A has phone number P1 and email address E1. Contact B has phone number P2 and email address E2.
                    // After split:  
                    // <1> Contact A1 -> P1, (Contact A and Contact A1 has same Primary Key)
                    // <2> Contact A1 -> E1  (No Error)
                    // <3> Contact B1 -> P2, (Contact B and Contact B1 has same Primary Key) 
                    // <4> Contact A1 -> E2  (ERROR, Email E2 means nothing to Contact A)
                    // <5> Contact B1 -> E3  (ERROR, Contact B is missing the email address)
                    // So, if we need to split the contact to seperate object for phone number/email address,
                    // we need to modify the interface, send multiple phone/email messages with the Primary Primary.
                    // This requires to modify the .proto file and scheme related parts, not supported so far.

                    int dataToCreate = (currentPhones.Count > currentEmails.Count) ? currentPhones.Count : currentEmails.Count;
                    // do/while makes sure a contact with no phones and no emails still gets one
                    // entry, unless it has no name either.
                    int subId = 0;
                    do
                    {
                        // Create a new contact
                        brilenix.xmpp.Contact.Builder contact = brilenix.xmpp.Contact.CreateBuilder();
                        // Create a simple hash code for unique ID of each contact account
                        contact.SetDeviceContactId(rawPhone.GetHashCode() + 1);

                        bool displayNameExisted = true;
                        if (rawPhone.CompleteName != null)
                        {
                            // Structured names take precedence. The display name and then the
                            // nickname are used as the first name only when both parts are empty.
                            if (!string.IsNullOrEmpty(rawPhone.CompleteName.FirstName) || !string.IsNullOrEmpty(rawPhone.CompleteName.LastName))
                            {
                                if (rawPhone.CompleteName.FirstName != null)
                                {
                                    contact.SetFirstname(rawPhone.CompleteName.FirstName);
                                }
                                if (rawPhone.CompleteName.LastName != null)
                                {
                                    contact.SetLastname(rawPhone.CompleteName.LastName);
                                }
                            }
                            else if (!string.IsNullOrEmpty(rawPhone.DisplayName))
                            {
                                contact.SetFirstname(rawPhone.DisplayName);
                            }
                            else if (rawPhone.CompleteName != null && !string.IsNullOrEmpty(rawPhone.CompleteName.Nickname))
                            {
                                contact.SetFirstname(rawPhone.CompleteName.Nickname);
                            }
                            else
                            {
                                displayNameExisted = false;
                            }
                        }
                        else if (!string.IsNullOrEmpty(rawPhone.DisplayName))
                        {
                            contact.SetFirstname(rawPhone.DisplayName);
                        }
                        else if (rawPhone.CompleteName != null && !string.IsNullOrEmpty(rawPhone.CompleteName.Nickname))
                        {
                            contact.SetFirstname(rawPhone.CompleteName.Nickname);
                        }
                        else
                        {
                            displayNameExisted = false;
                        }

                        // Filter some special contacts, such as social network groups
                        // This is a special case, contact has name and Email, but empty phone number
                        if (dataToCreate <= 0 && !displayNameExisted)
                        {
                            continue;
                        }
                        displayAccountCount++;
                        if (!string.IsNullOrEmpty(rawPhone.DisplayName))
                        {
                            _contactDisplayNameMap[contact.DeviceContactId] = rawPhone.DisplayName;
                        }

                        // Set contact account id, need a int value in string format for Tango.
                        contact.SetAccountid(rawAccountCount.ToString());

                        // All entries of one native contact share its id, so its picture is opened once.
                        var photoStream = (subId == 0) ? rawPhone.GetPicture() : null;
                        if (photoStream != null)
                        {
                            // The raw picture stream is stored undecoded. It is decoded only when
                            // GetPhotoByDeviceContactId asks for it.
                            _contactPhotoMap[contact.DeviceContactId] = photoStream;
                        }


                        // Phone number and Email address, not all of the contacts contains phone/email
                        if (subId < currentPhones.Count)
                        {
                            brilenix.xmpp.PhoneNumber.Builder phoneNumBuilder = brilenix.xmpp.PhoneNumber.CreateBuilder();
                            phoneNumBuilder.SetSubscriberNumber(currentPhones[subId].PhoneNumber);
                            phoneNumBuilder.SetType(ConvertToPhoneType(currentPhones[subId].Kind));
                            contact.SetPhoneNumber(phoneNumBuilder.Build());
                        }
                        if (subId < currentEmails.Count)
                        {
                            contact.SetEmail(currentEmails[subId].EmailAddress);
                        }

                        // Add to Contacts
                        contactsPayloadBuilder.AddContacts(contact.Build());
                    } while (++subId < dataToCreate);
                }
            }
            int contactPayloadCount = contactsPayloadBuilder.ContactsCount;
            int messageLength = SendAllContacts(contactsPayloadBuilder, true, true);
            Logger.Trace(string.Format("OnGetAllContactsCompleted, valid/total account = {0}/{1}, split into {2} contacts, payload length = {3}",
                displayAccountCount, rawAccountCount, contactPayloadCount, messageLength));
        }
        #endregion

        /// <summary>
        /// Serializes the payload and hands it to the connector, and marks the contacts as loaded
        /// even on failure. The buffer is saved only from a real search, so a cached resend or a
        /// failed start does not overwrite it. The return value is the serialized length in bytes.
        /// </summary>
        private int SendAllContacts(ContactsPayload.Builder contactsPayloadBuilder, bool result, bool saveToBuffer)
        {
            IsContactsLoaded = true;
            // Send tango Msg to cpp lib
            InviteContactMessage msg = new InviteContactMessage(0, contactsPayloadBuilder);
            byte[] serializedData = msg.MsgByteString.ToByteArray();
            if (saveToBuffer)
            {
                // Written without _contactsBufferLock, unlike the readers.
                _contactsBuffer = msg.MsgPayload as ContactsPayload;
            }
            ContactsDriverConnector.OnGetAllContactsComplete(serializedData, serializedData.Length, result);
            return serializedData.Length;
        }

        // Device information map
        private Dictionary<int, Stream> _contactPhotoMap = null;
        private Dictionary<int, string> _contactDisplayNameMap = null;
    }
}
