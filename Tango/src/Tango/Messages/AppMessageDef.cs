/*
 * Holds three integer event type codes, 1 to 3, which lie well below MessageDef's 30000-based and
 * 35000-based ranges.
 */
namespace Tango.Messages
{
   public class AppMessageDef {
    	public abstract class Event {
          public const int UPDATE_TANGO_USERS_NO_CHANGE_TYPE = 1;
  public const int UPDATE_CALL_LOG_NO_CHANGE_TYPE = 2;
  public const int ADDRESS_BOOK_LOADED	= 3;
        
        }
    }
}
