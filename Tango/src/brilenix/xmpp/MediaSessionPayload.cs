/*
 * Payload that serializes only its base message, as field 1.
 */
namespace brilenix.xmpp {
  
  public sealed class MediaSessionPayload : BaseOnlyPayload<MediaSessionPayload> {
  }
  
}
