/*
 * Holds one address-book contact as a protocol-buffer message: names, one phone number, email, an
 * account id and a device contact id. The nested Builder fills a private instance, and Build hands
 * out a memberwise copy, so the builder stays reusable. WriteTo emits only the fields that were
 * set, by field number. For example, a contact with only Firstname "Ann" serializes to 0x0A (field
 * 1, length-delimited), 0x03, then the three bytes of "Ann".
 */
using pb = global::Google.ProtocolBuffers;
using gp = global::Google.Protobuf;
namespace brilenix.xmpp {
  
  public sealed class Contact : pb::GeneratedMessageLite<Contact, Contact.Builder> {
    /// <summary>
    /// One shared empty number, so the PhoneNumber getter never returns null.
    /// </summary>
    private static readonly PhoneNumber emptyPhoneNumber = PhoneNumber.CreateBuilder().Build();
    
    private string firstname_;
    private string lastname_;
    private PhoneNumber phoneNumber_;
    private string email_;
    private string accountid_;
    private int? deviceContactId_;
    
    public static Builder CreateBuilder() {
      return new Builder();
    }
    
    public string Firstname {
      // An unset field reads as "" but is still left out by WriteTo, which looks at the raw field.
      get { return firstname_ ?? ""; }
    }
    
    public string Lastname {
      get { return lastname_ ?? ""; }
    }
    
    public PhoneNumber PhoneNumber {
      get { return phoneNumber_ ?? emptyPhoneNumber; }
    }
    
    public string Email {
      get { return email_ ?? ""; }
    }
    
    public override void WriteTo(gp::CodedOutputStream output) {
      WriteString(output, 1, firstname_);
      WriteString(output, 2, lastname_);
      WriteMessage(output, 3, phoneNumber_);
      WriteString(output, 4, email_);
      WriteString(output, 5, accountid_);
      // A set id is written even when it is 0, because the test is HasValue and not the value.
      if (deviceContactId_.HasValue) {
        output.WriteTag(6, gp::WireFormat.WireType.Varint);
        output.WriteInt32(deviceContactId_.Value);
      }
    }
    
    public sealed class Builder : pb::GeneratedBuilderLite<Contact, Builder> {
      private readonly Contact result = new Contact();
      
      /// <summary>
      /// Reads 0 while unset, so 0 can't be told apart from an unset id here.
      /// </summary>
      public int DeviceContactId {
        get { return result.deviceContactId_ ?? 0; }
      }
      
      public Builder SetFirstname(string value) {
        result.firstname_ = value;
        return this;
      }
      
      public Builder SetLastname(string value) {
        result.lastname_ = value;
        return this;
      }
      
      public Builder SetPhoneNumber(PhoneNumber value) {
        result.phoneNumber_ = value;
        return this;
      }
      
      public Builder SetEmail(string value) {
        result.email_ = value;
        return this;
      }
      
      public Builder SetAccountid(string value) {
        result.accountid_ = value;
        return this;
      }
      
      public Builder SetDeviceContactId(int value) {
        result.deviceContactId_ = value;
        return this;
      }
      
      /// <summary>
      /// The copy is shallow: the built contact and the builder share the same PhoneNumber
      /// instance.
      /// </summary>
      public Contact Build() {
        return (Contact)result.MemberwiseClone();
      }
    }
  }
  
}
