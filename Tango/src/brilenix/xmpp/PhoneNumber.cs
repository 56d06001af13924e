/*
 * Holds a phone number as a protocol-buffer message: the subscriber number string as field 1 and a
 * PhoneType as field 2, an enum varint. The Builder sets the fields, and Build returns a
 * memberwise copy.
 */
using pb = global::Google.ProtocolBuffers;
using gp = global::Google.Protobuf;
namespace brilenix.xmpp {
  
  public sealed class PhoneNumber : pb::GeneratedMessageLite<PhoneNumber, PhoneNumber.Builder> {
    private string subscriberNumber_;
    /// <summary>
    /// Stays nullable so that an unset type can be told apart from GENERIC (0).
    /// </summary>
    private PhoneType? type_;
    
    public static Builder CreateBuilder() {
      return new Builder();
    }
    
    public string SubscriberNumber {
      get { return subscriberNumber_ ?? ""; }
    }
    
    public override void WriteTo(gp::CodedOutputStream output) {
      WriteString(output, 1, subscriberNumber_);
      // GENERIC is still written when it was set explicitly, because the test is HasValue.
      if (type_.HasValue) {
        output.WriteTag(2, gp::WireFormat.WireType.Varint);
        output.WriteEnum((int)type_.Value);
      }
    }
    
    public sealed class Builder : pb::GeneratedBuilderLite<PhoneNumber, Builder> {
      private readonly PhoneNumber result = new PhoneNumber();
      
      public Builder SetSubscriberNumber(string value) {
        result.subscriberNumber_ = value;
        return this;
      }
      
      public Builder SetType(PhoneType value) {
        result.type_ = value;
        return this;
      }
      
      public PhoneNumber Build() {
        return (PhoneNumber)result.MemberwiseClone();
      }
    }
  }
  
}
