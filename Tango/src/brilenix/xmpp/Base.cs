using pb = global::Google.ProtocolBuffers;
using gp = global::Google.Protobuf;
namespace brilenix.xmpp {
  
  /// <summary>
  /// The common part of every payload: its message type code and sequence id.
  /// </summary>
  public sealed class Base : pb::GeneratedMessageLite<Base, Base.Builder> {
    private int? type_;
    private long? sequenceId_;
    
    public static Builder CreateBuilder() {
      return new Builder();
    }
    
    public override void WriteTo(gp::CodedOutputStream output) {
      if (type_.HasValue) {
        output.WriteTag(1, gp::WireFormat.WireType.Varint);
        output.WriteInt32(type_.Value);
      }
      if (sequenceId_.HasValue) {
        output.WriteTag(2, gp::WireFormat.WireType.Varint);
        output.WriteInt64(sequenceId_.Value);
      }
    }
    
    public sealed class Builder : pb::GeneratedBuilderLite<Base, Builder> {
      private readonly Base result = new Base();
      
      public Builder SetType(int value) {
        result.type_ = value;
        return this;
      }
      
      public Builder SetSequenceId(long value) {
        result.sequenceId_ = value;
        return this;
      }
      
      /// <summary>
      /// Returns a copy, so later changes to the builder don't reach the built message.
      /// </summary>
      public Base Build() {
        return (Base)result.MemberwiseClone();
      }
    }
  }
  
}
