// Stand-in for the phone's Microsoft.Phone.UserData (the device's address book, which can't be had
// here). It searches AddressBook, which the example and the tests fill.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;

namespace Microsoft.Phone.UserData
{
    public enum FilterKind
    {
        None,
        PhoneNumber,
        EmailAddress,
    }

    public enum PhoneNumberKind
    {
        Mobile,
        Home,
        Work,
        Company,
        Pager,
        HomeFax,
        WorkFax,
    }

    public class CompleteName
    {
        public string FirstName { get; set; }

        public string LastName { get; set; }

        public string Nickname { get; set; }
    }

    public class ContactPhoneNumber
    {
        public string PhoneNumber { get; set; }

        public PhoneNumberKind Kind { get; set; }
    }

    public class ContactEmailAddress
    {
        public string EmailAddress { get; set; }
    }

    public class Contact
    {
        public string DisplayName { get; set; }

        public CompleteName CompleteName { get; set; }

        public List<ContactPhoneNumber> PhoneNumbers { get; } = new List<ContactPhoneNumber>();

        public List<ContactEmailAddress> EmailAddresses { get; } = new List<ContactEmailAddress>();

        /// <summary>
        /// The stored picture's bytes, or null.
        /// </summary>
        public byte[] Picture { get; set; }

        /// <summary>
        /// A new stream of the stored picture on each call, or null.
        /// </summary>
        public Stream GetPicture()
        {
            return Picture == null ? null : new MemoryStream(Picture, false);
        }
    }

    public class ContactsSearchEventArgs : EventArgs
    {
        internal ContactsSearchEventArgs(IEnumerable<Contact> results, object state)
        {
            Results = results;
            State = state;
        }

        public IEnumerable<Contact> Results { get; private set; }

        public object State { get; private set; }
    }

    public class Contacts
    {
        public static readonly List<Contact> AddressBook = new List<Contact>();

        public event EventHandler<ContactsSearchEventArgs> SearchCompleted;

        /// <summary>
        /// Searches the address book as it stands now and raises SearchCompleted later, on another
        /// thread. None gives every contact, PhoneNumber those with a number of the same digits,
        /// EmailAddress those with an equal address, ignoring case.
        /// </summary>
        public void SearchAsync(string filter, FilterKind filterKind, object state)
        {
            List<Contact> book = new List<Contact>(AddressBook);
            ThreadPool.QueueUserWorkItem(o =>
            {
                List<Contact> results = book.FindAll(contact => Matches(contact, filter, filterKind));
                SearchCompleted?.Invoke(this, new ContactsSearchEventArgs(results, state));
            });
        }

        private static bool Matches(Contact contact, string filter, FilterKind filterKind)
        {
            switch (filterKind)
            {
                case FilterKind.PhoneNumber:
                    return contact.PhoneNumbers.Any(number => Digits(number.PhoneNumber) == Digits(filter));
                case FilterKind.EmailAddress:
                    return contact.EmailAddresses.Any(address =>
                        string.Equals(address.EmailAddress, filter, StringComparison.OrdinalIgnoreCase));
                default:
                    return true;
            }
        }

        private static string Digits(string text)
        {
            return new string((text ?? string.Empty).Where(char.IsDigit).ToArray());
        }
    }
}
