/*
 * Carries a base message and a repeated list of contacts. Unlike the single-field payloads, the
 * builder here wraps an instance it is given, and Copy duplicates the list. Because of that, the
 * builder and each message built from it hold separate lists.
 */
using scg = global::System.Collections.Generic;
using pb = global::Google.ProtocolBuffers;
using gp = global::Google.Protobuf;
namespace brilenix.xmpp {
  
  public sealed class ContactsPayload : pb::GeneratedMessageLite<ContactsPayload, ContactsPayload.Builder> {
    private Base base_;
    /// <summary>
    /// Starts empty, so a payload with no contacts writes only its base.
    /// </summary>
    private scg::List<Contact> contacts_ = new scg::List<Contact>();
    
    public static Builder CreateBuilder() {
      return new Builder(new ContactsPayload());
    }
    
    /// <summary>
    /// The builder works on a copy, so adding contacts through it leaves this message unchanged.
    /// </summary>
    public Builder ToBuilder() {
      return new Builder(Copy());
    }
    
    public override void WriteTo(gp::CodedOutputStream output) {
      WriteMessage(output, 1, base_);
      // Each contact becomes its own field-2 entry, in the order it was added.
      foreach (Contact contact in contacts_) {
        WriteMessage(output, 2, contact);
      }
    }
    
    private ContactsPayload Copy() {
      ContactsPayload copy = (ContactsPayload)MemberwiseClone();
      // A memberwise clone alone would share the list between the copy and the original.
      copy.contacts_ = new scg::List<Contact>(contacts_);
      return copy;
    }
    
    public sealed class Builder : pb::GeneratedBuilderLite<ContactsPayload, Builder> {
      private readonly ContactsPayload result;
      
      internal Builder(ContactsPayload result) {
        this.result = result;
      }
      
      public int ContactsCount {
        get { return result.contacts_.Count; }
      }
      
      public Builder SetBase(Base value) {
        result.base_ = value;
        return this;
      }
      
      public Builder AddContacts(Contact value) {
        result.contacts_.Add(value);
        return this;
      }
      
      public ContactsPayload Build() {
        // The builder can keep adding after Build without changing the payload already built.
        return result.Copy();
      }
    }
  }
  
}
