/*
 * Drives ContactsDriver against the shared address book Contacts.AddressBook and checks what it
 * hands the connector and its photo callbacks. Each test fills the address book through Add, gets
 * a driver wired to a fresh Connector, and then starts a load or a photo query. Loaded bytes are
 * decoded with Wire through Entries, and photo callbacks are awaited as tasks. Loads can be held
 * back by the UIManager set on DriversManager, so Dispose resets it and empties the address book
 * after every test, keeping one test's contacts and UI state out of the next.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Media.Imaging;
using Microsoft.Phone.UserData;
using SixLabors.ImageSharp;
using SixLabors.ImageSharp.Formats;
using SixLabors.ImageSharp.Formats.Bmp;
using SixLabors.ImageSharp.Formats.Gif;
using SixLabors.ImageSharp.Formats.Png;
using SixLabors.ImageSharp.PixelFormats;
using Tango.Drivers;
using Xunit;
using PhoneContact = Microsoft.Phone.UserData.Contact;
using TangoContact = brilenix.xmpp.Contact;

namespace Tango.Tests
{
    public class ContactsDriverTests : IDisposable
    {
        /// <summary>
        /// Upper bound for awaiting callbacks and events, so a missing answer fails the test
        /// instead of hanging it.
        /// </summary>
        private static readonly TimeSpan Timeout = TimeSpan.FromSeconds(5);
        /// <summary>
        /// xUnit builds a new instance for each test, so each test gets its own queue of payloads.
        /// </summary>
        private readonly Connector _connector = new Connector();

        public void Dispose()
        {
            // xUnit calls Dispose after each test; clearing here undoes every Add, and nulling the
            // UIManager keeps a later test that sets none from being held by one left over from an
            // earlier test.
            Contacts.AddressBook.Clear();
            DriversManager.Instance.UIManager = null;
        }

        /// <summary>
        /// Builds a phone contact with at most one number and one email, appends it to the address
        /// book and returns it, so tests can derive its expected device id from GetHashCode.
        /// </summary>
        private static PhoneContact Add(string displayName, CompleteName name = null, string number = null,
            PhoneNumberKind kind = PhoneNumberKind.Mobile, string email = null, byte[] picture = null)
        {
            PhoneContact contact = new PhoneContact { DisplayName = displayName, CompleteName = name, Picture = picture };
            if (number != null)
            {
                contact.PhoneNumbers.Add(new ContactPhoneNumber { PhoneNumber = number, Kind = kind });
            }
            if (email != null)
            {
                contact.EmailAddresses.Add(new ContactEmailAddress { EmailAddress = email });
            }
            Contacts.AddressBook.Add(contact);
            return contact;
        }

        private ContactsDriver NewDriver()
        {
            // A new driver wired to this test's connector rather than the shared one from
            // DriversManager.
            return new ContactsDriver { ContactsDriverConnector = _connector };
        }

        /// <summary>
        /// The payload's contacts, each as "first|last|number:type|email|account|device id".
        /// </summary>
        private static string[] Entries(byte[] payload)
        {
            var fields = Wire.Read(payload);
            // The payload's field 1 is a nested base whose field 1 must hold the expected
            // constant; field 2 repeats once per contact entry.
            Assert.Equal(30090L, Wire.Message(fields, 1)[1].Single());
            return fields[2].Select(bytes =>
            {
                var contact = Wire.Read((byte[])bytes);
                // Field 3, when present, is a nested phone message with the text number in field 1
                // and a varint kind in field 2, giving for example "+15550001:2".
                string phone = contact.Contains(3)
                    ? Wire.Text(Wire.Message(contact, 3), 1) + ":" + Wire.Message(contact, 3)[2].Single() : "";
                return string.Join("|", Wire.Text(contact, 1), Wire.Text(contact, 2), phone,
                    Wire.Text(contact, 4), Wire.Text(contact, 5), contact[6].Single());
            }).ToArray();
        }

        [Fact]
        public async Task GetAllContactsSendsOneEntryPerPhoneAndEmailPairAndFindsTheOwner()
        {
            // Ann gets two numbers and one email, and the expected entries pair the email only
            // with the first number, so the second entry has an empty email.
            PhoneContact ann = Add("Ann Lee", new CompleteName { FirstName = "Ann", LastName = "Lee" }, "+15550001",
                email: "ann@example.org");
            ann.PhoneNumbers.Add(new ContactPhoneNumber { PhoneNumber = "5550002", Kind = PhoneNumberKind.Pager });
            PhoneContact bob = Add("Bob", new CompleteName(), "5550003", PhoneNumberKind.Company);
            // Nic has no display name, and the expected first-name field comes from the nickname.
            PhoneContact nic = Add(null, new CompleteName { Nickname = "Nic" }, email: "nic@example.org");
            // A contact with no name, number or email; the expected list has no entry for it.
            Add(null);
            // Home Only has no CompleteName, and its expected first-name field holds the whole
            // display name.
            PhoneContact home = Add("Home Only", null, "5550004", PhoneNumberKind.Home);
            // The owner check uses the shared driver, with the subscriber number "15550001" set
            // next on the shared DevInfoDriver; Ann's "+15550001" is the expected match, so the
            // leading "+" does not prevent it.
            ContactsDriver driver = DriversManager.Instance.ContactsDriver;
            driver.ContactsDriverConnector = _connector;
            ((IDevInfoDriver)DriversManager.Instance.DevInfoDriver).subscriber_number(new StringBuilder("15550001"), 1);
            TaskCompletionSource<PhoneContact> owner = new TaskCompletionSource<PhoneContact>();
            // The event completes a task that the test awaits with a timeout; TrySetResult
            // tolerates the event firing more than once.
            ContactsDriver.OnUserDataReadyDelegate onOwner = user => owner.TrySetResult(user);
            driver.OnUserDataReady += onOwner;
            try
            {
                ((IContactsDriver)driver).GetAllContacts();
                byte[] payload = _connector.Next();

                Assert.True(_connector.LastResult);
                // Expected kinds in these entries: Mobile 2, Pager 0, Company 3, Home 1. The last
                // field is each contact's GetHashCode plus one, and both of Ann's entries share
                // it.
                Assert.Equal(new[]
                {
                    $"Ann|Lee|+15550001:2|ann@example.org|1|{ann.GetHashCode() + 1}",
                    $"Ann|Lee|5550002:0||1|{ann.GetHashCode() + 1}",
                    $"Bob||5550003:3||2|{bob.GetHashCode() + 1}",
                    $"Nic|||nic@example.org|3|{nic.GetHashCode() + 1}",
                    $"Home Only||5550004:1||5|{home.GetHashCode() + 1}",
                }, Entries(payload));
                Assert.Same(ann, await owner.Task.WaitAsync(Timeout));
                Assert.Same(ann, driver.UserData);

                // The buffered payload goes out again at once, without the contact added since.
                Add("Late", number: "5550009");
                ((IContactsDriver)driver).GetAllContacts();
                // Next(0) does not wait, so the repeated payload must already be queued when
                // GetAllContacts returns.
                Assert.Equal(payload, _connector.Next(0));

                driver.ClearContactsBuffer();
                ((IContactsDriver)driver).GetAllContacts();
                // After the buffer is cleared, a new load reads the address book again: the five
                // earlier entries plus one for Late.
                Assert.Equal(6, Entries(_connector.Next()).Length);
            }
            finally
            {
                // Unsubscribes because the driver is shared and outlives this test.
                driver.OnUserDataReady -= onOwner;
            }
        }

        [Fact]
        public void LoadWaitsForTheUIToStart()
        {
            Add("Ann", number: "5550001");
            UIManager ui = new UIManager();
            DriversManager.Instance.UIManager = ui;
            ContactsDriver driver = NewDriver();

            ((IContactsDriver)driver).GetAllContacts();
            // With a UIManager that has not started, the load is held, and nothing arrives within
            // 300 ms.
            Assert.Null(_connector.Next(300));

            // Once the UI reports it started with false, the held load runs and delivers Ann's
            // single entry.
            ui.NotifyUIStarted(false);
            Assert.Single(Entries(_connector.Next()));
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void LoadFromAPushWaitsForTheCallToEnd(bool pushKnownOnlyOnceUIStarts)
        {
            Add("Ann", number: "5550001");
            UIManager ui = new UIManager();
            // Covers both orders: the UI reports it started with true either before the driver
            // exists or only after the load was requested.
            if (!pushKnownOnlyOnceUIStarts)
            {
                ui.NotifyUIStarted(true);
            }
            DriversManager.Instance.UIManager = ui;
            ContactsDriver driver = NewDriver();

            ((IContactsDriver)driver).GetAllContacts();
            if (pushKnownOnlyOnceUIStarts)
            {
                ui.NotifyUIStarted(true);
            }
            // Either way the load stays held until NotifyCallEnded releases it.
            Assert.Null(_connector.Next(300));

            ui.NotifyCallEnded();
            Assert.Single(Entries(_connector.Next()));
        }

        /// <summary>
        /// Encodes a blank 3×2 image with the given encoder, so tests can supply real PNG, GIF or
        /// BMP bytes as a contact picture.
        /// </summary>
        private static byte[] Picture(IImageEncoder encoder)
        {
            using (Image<Rgba32> image = new Image<Rgba32>(3, 2))
            {
                MemoryStream stream = new MemoryStream();
                image.Save(stream, encoder);
                return stream.ToArray();
            }
        }

        private static Task<Tuple<BitmapImage, string>> QueryPhoto(ContactsDriver driver, TangoContact contact)
        {
            TaskCompletionSource<Tuple<BitmapImage, string>> answer = new TaskCompletionSource<Tuple<BitmapImage, string>>();
            // SetResult throws on a second call, so the callback is expected to run exactly once
            // per query.
            driver.QueryPhotoByContactAsync(contact, (photo, name) => answer.SetResult(Tuple.Create(photo, name)));
            return answer.Task;
        }

        [Fact]
        public async Task QueryPhotoFindsTheContactByPhoneNumberOrElseByEmail()
        {
            // The stored number "+1 555 0001" is expected to match the subscriber number
            // "15550001", so spaces and the "+" do not block the match.
            Add("Ann Lee", number: "+1 555 0001", email: "ann@example.org", picture: Picture(new PngEncoder()));
            Add("Bob", number: "5550002");
            ContactsDriver driver = NewDriver();

            var byNumber = QueryPhoto(driver, TangoContact.CreateBuilder().SetFirstname("Ann")
                .SetPhoneNumber(brilenix.xmpp.PhoneNumber.CreateBuilder().SetSubscriberNumber("15550001").Build()).Build());
            // Has no number, so only the email can match.
            var byEmail = QueryPhoto(driver, TangoContact.CreateBuilder().SetLastname("Lee").SetEmail("ann@example.org").Build());

            // Both queries run at once, and each must answer with Ann Lee's photo and display name
            // rather than Bob's.
            foreach (var answer in await Task.WhenAll(byNumber, byEmail).WaitAsync(Timeout))
            {
                Assert.NotNull(answer.Item1);
                Assert.Equal("Ann Lee", answer.Item2);
            }
        }

        [Fact]
        public async Task QueryPhotoWithoutNumberOrEmailAnswersAtOnce()
        {
            var answer = QueryPhoto(NewDriver(), TangoContact.CreateBuilder().SetFirstname("Ann").Build());

            // IsCompleted right after the call shows that the callback ran before
            // QueryPhotoByContactAsync returned, with a null photo and a null name.
            Assert.True(answer.IsCompleted);
            Assert.Equal(Tuple.Create((BitmapImage)null, (string)null), await answer);
        }

        [Fact]
        public async Task TwoVerifiedMatchesGiveNoPhotoAndDifferentNamesNoName()
        {
            byte[] png = Picture(new PngEncoder());
            Add("Ann Lee", number: "5550001", picture: png);
            // Both contacts match the number, so the expected answer has neither photo nor name,
            // even though the pictures are identical.
            Add("Ann Lee (work)", number: "5550001", picture: png);

            var answer = QueryPhoto(NewDriver(), TangoContact.CreateBuilder().SetFirstname("Ann")
                .SetPhoneNumber(brilenix.xmpp.PhoneNumber.CreateBuilder().SetSubscriberNumber("5550001").Build()).Build());

            Assert.Equal(Tuple.Create((BitmapImage)null, (string)null), await answer.WaitAsync(Timeout));
        }

        [Fact]
        public void PhotosOfTheLastLoadComeBackDecodedByDeviceContactId()
        {
            PhoneContact png = Add("Png", number: "1", picture: Picture(new PngEncoder()));
            PhoneContact gif = Add("Gif", number: "2", picture: Picture(new GifEncoder()));
            PhoneContact bmp = Add("Bmp", number: "3", picture: Picture(new BmpEncoder()));
            // Bytes that are no image, to check the fallback to the default photo.
            PhoneContact text = Add("Text", number: "4", picture: Encoding.ASCII.GetBytes("no image at all"));
            ContactsDriver driver = NewDriver();
            ((IContactsDriver)driver).GetAllContacts();
            // Photos are looked up by device id after a load, so the load must finish first.
            Assert.NotNull(_connector.Next());
            BitmapImage defaultPhoto = new BitmapImage();

            foreach (PhoneContact contact in new[] { png, gif, bmp })
            {
                BitmapImage photo = driver.GetPhotoByDeviceContactId(contact.GetHashCode() + 1, defaultPhoto);
                Assert.NotNull(photo);
                Assert.NotSame(defaultPhoto, photo);
            }
            Assert.Same(defaultPhoto, driver.GetPhotoByDeviceContactId(text.GetHashCode() + 1, defaultPhoto));
            // The maximum hash plus two exceeds every id of the form hash plus one, so it names no
            // loaded contact; for example, hashes 10 and 20 give ids 11 and 21 and an unknown id
            // of 22.
            int unknownId = new[] { png, gif, bmp, text }.Max(contact => contact.GetHashCode()) + 2;
            Assert.Same(defaultPhoto, driver.GetPhotoByDeviceContactId(unknownId, defaultPhoto));
            Assert.Equal("Gif", driver.GetDisplayNameByDeviceContactId(gif.GetHashCode() + 1));
            // An unknown id returns the supplied default name.
            Assert.Equal("none", driver.GetDisplayNameByDeviceContactId(unknownId, "none"));
        }
    }
}
