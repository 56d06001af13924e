/*
 * Fills the address book with three contacts and prints each device-info driver value. It then
 * runs the contacts search and a photo lookup through ContactsDriver and prints their results.
 * Each asynchronous step gets a reset event, and Main waits on it, so it can't return before the
 * callback has printed. The UI manager and the connector are set before GetAllContacts is called.
 */
using System;
using System.IO;
using System.Text;
using System.Threading;
using Microsoft.Phone.UserData;
using SixLabors.ImageSharp;
using SixLabors.ImageSharp.PixelFormats;
using Tango.Drivers;

namespace Tango.Example
{
    /// <summary>
    /// Plays the native calling engine's part, which can't be had here: it fills the stand-in
    /// phone's address book, then calls the drivers through DriversManager.Instance and the
    /// interfaces the engine uses, and prints what comes back.
    /// </summary>
    internal class Program : IContactsDriverConnector
    {
        /// <summary>
        /// Set by the connector callback so that Main can block until the contacts arrive.
        /// </summary>
        private readonly ManualResetEventSlim _contactsReceived = new ManualResetEventSlim();

        /// <summary>
        /// Prints only the first length bytes of data, as hex.
        /// </summary>
        public void OnGetAllContactsComplete(byte[] data, int length, bool result)
        {
            Console.WriteLine("OnGetAllContactsComplete: result " + result + ", length " + length);
            Console.WriteLine(Convert.ToHexString(data, 0, length));
            _contactsReceived.Set();
        }

        private delegate void TextGetter(char[] data, int buffsize, out int size);

        /// <summary>
        /// A 128-char buffer, of which only the size chars that the getter reports become the
        /// string.
        /// </summary>
        private static string Text(TextGetter getter)
        {
            char[] data = new char[128];
            int size;
            getter(data, data.Length, out size);
            return new string(data, 0, size);
        }

        /// <summary>
        /// Returns the contact so the caller can add numbers and addresses after it is already in
        /// the book. The list holds the same object, so those additions count in later searches.
        /// </summary>
        private static Contact AddContact(string firstName, string lastName, byte[] picture)
        {
            Contact contact = new Contact
            {
                DisplayName = firstName + " " + lastName,
                CompleteName = new CompleteName { FirstName = firstName, LastName = lastName },
                Picture = picture,
            };
            Contacts.AddressBook.Add(contact);
            return contact;
        }

        private static void Main()
        {
            // A 4×4 PNG, which is a format BitmapImage can decode, so Ann gets a stored picture.
            MemoryStream picture = new MemoryStream();
            using (Image<Rgba32> image = new Image<Rgba32>(4, 4))
            {
                image.SaveAsPng(picture);
            }
            // Ann has two numbers of different kinds plus an email. Bob has only a number, and Cy
            // has only an email.
            Contact ann = AddContact("Ann", "Lee", picture.ToArray());
            ann.PhoneNumbers.Add(new ContactPhoneNumber { PhoneNumber = "+15550100", Kind = PhoneNumberKind.Mobile });
            ann.PhoneNumbers.Add(new ContactPhoneNumber { PhoneNumber = "5550101", Kind = PhoneNumberKind.Work });
            ann.EmailAddresses.Add(new ContactEmailAddress { EmailAddress = "ann@example.org" });
            AddContact("Bob", "Stone", null).PhoneNumbers.Add(
                new ContactPhoneNumber { PhoneNumber = "5550102", Kind = PhoneNumberKind.Home });
            AddContact("Cy", "Moss", null).EmailAddresses.Add(new ContactEmailAddress { EmailAddress = "cy@example.org" });

            DriversManager drivers = DriversManager.Instance;
            IDevInfoDriver devInfo = drivers.DevInfoDriver;
            // Passes the number with the international flag set to 1.
            devInfo.subscriber_number(new StringBuilder("15550100"), 1);
            byte[] id = new byte[64];
            int size = 0;
            // Size starts at 0 and is set by the driver. Only that many bytes are printed.
            devInfo.device_id(id, id.Length, ref size);
            Console.WriteLine("device_id: " + Convert.ToHexString(id, 0, size));
            Console.WriteLine("device_model: " + Text(devInfo.device_model));
            Console.WriteLine("get_locale: " + Text(devInfo.get_locale));
            Console.WriteLine("get_publish_id: " + Text(devInfo.get_publish_id));

            // The app's side of the UI: the search waits until its first page shows.
            UIManager ui = new UIManager();
            // Both are in place before GetAllContacts, which reaches them through DriversManager
            // and ContactsDriverConnector.
            drivers.UIManager = ui;
            Program engine = new Program();
            drivers.ContactsDriver.ContactsDriverConnector = engine;
            ((IContactsDriver)drivers.ContactsDriver).GetAllContacts();
            Console.WriteLine("GetAllContacts: the search waits for the UI to start");
            // Passing false tells the manager the app was not started from a push. This call runs
            // the callbacks registered so far.
            ui.NotifyUIStarted(false);
            engine._contactsReceived.Wait();

            ManualResetEventSlim photoReceived = new ManualResetEventSlim();
            // Written in full to keep it apart from the address book's Contact. The number 5550101
            // is Ann's work number, added above.
            brilenix.xmpp.Contact query = brilenix.xmpp.Contact.CreateBuilder().SetFirstname("Ann")
                .SetPhoneNumber(brilenix.xmpp.PhoneNumber.CreateBuilder().SetSubscriberNumber("5550101").Build())
                .Build();
            drivers.ContactsDriver.QueryPhotoByContactAsync(query, (photo, displayName) =>
            {
                Console.WriteLine("QueryPhotoByContactAsync: display name \"" + displayName + "\", photo "
                    + (photo != null ? "found" : "none"));
                photoReceived.Set();
            });
            // Keeps Main alive until the photo callback has printed.
            photoReceived.Wait();
        }
    }
}
