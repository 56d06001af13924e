/*
 * Payload that serializes only its base message, as field 1.
 */
namespace brilenix.xmpp {
  
  public sealed class AudioControlPayload : BaseOnlyPayload<AudioControlPayload> {
  }
  
}
