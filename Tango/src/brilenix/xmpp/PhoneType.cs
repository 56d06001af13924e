/*
 * The numbers here are the values that PhoneNumber writes in field 2.
 */
namespace brilenix.xmpp {
  
  public enum PhoneType {
    GENERIC = 0,
    HOME = 1,
    MOBILE = 2,
    WORK = 3,
  }
  
}
