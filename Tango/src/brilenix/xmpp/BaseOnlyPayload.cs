using pb = global::Google.ProtocolBuffers;
using gp = global::Google.Protobuf;
namespace brilenix.xmpp {
  
  /// <summary>
  /// The common class of the payloads whose only field the wrappers set is base (field 1). Each
  /// such payload derives from it and so has its own CreateBuilder() and Builder.
  /// </summary>
  public abstract class BaseOnlyPayload<TMessage> : pb::GeneratedMessageLite<TMessage, BaseOnlyPayload<TMessage>.Builder>
      where TMessage : BaseOnlyPayload<TMessage>, new() {
    private Base base_;
    
    public static Builder CreateBuilder() {
      return new Builder();
    }
    
    public override void WriteTo(gp::CodedOutputStream output) {
      WriteMessage(output, 1, base_);
    }
    
    public sealed class Builder : pb::GeneratedBuilderLite<TMessage, Builder> {
      private readonly BaseOnlyPayload<TMessage> result = new TMessage();
      
      public Builder SetBase(Base value) {
        result.base_ = value;
        return this;
      }
      
      public TMessage Build() {
        return (TMessage)result.MemberwiseClone();
      }
    }
  }
  
}
