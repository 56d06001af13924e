/*
 * Checks how outgoing message wrappers build their payloads. The wrapper reports its type and
 * serializes a payload whose field 1 is a nested base carrying a type constant and the sequence id
 * given to its constructor. The second test shows that the built payload stays fixed once the
 * wrapper is constructed.
 */
using System.Linq;
using brilenix.xmpp;
using Tango.Messages;
using Xunit;

namespace Tango.Tests
{
    public class OutMessageTests
    {
        [Fact]
        public void WrapperStampsItsTypeAndSequenceIdIntoThePayloadBase()
        {
            ISendableMessage message = new PutAppInBackgroundMessage(42L, BackgroundPayload.CreateBuilder());

            Assert.Equal(MessageDef.Message.PUT_APP_IN_BACKGROUND_TYPE, message.MsgType);
            var payload = Wire.Read(message.MsgByteString.ToByteArray());
            // Only field 1 is present because the BackgroundPayload builder was empty.
            Assert.Equal(new[] { 1 }, payload.Select(field => field.Key));
            var messageBase = Wire.Message(payload, 1);
            Assert.Equal(30006L, messageBase[1].Single());
            Assert.Equal(42L, messageBase[2].Single());
        }

        [Fact]
        public void BuiltPayloadKeepsTheBaseItWasBuiltWith()
        {
            ContactsPayload.Builder builder = ContactsPayload.CreateBuilder()
                .AddContacts(Contact.CreateBuilder().SetFirstname("Ann").Build());
            InviteContactMessage first = new InviteContactMessage(1L, builder);
            // These bytes are kept to compare against after both the builder and a copy of the
            // payload are changed.
            byte[] firstBytes = first.MsgByteString.ToByteArray();

            // Another wrapper stamps a new base into the same builder, and a copy of the built
            // payload gets another contact: neither reaches the first message.
            new InviteContactMessage(2L, builder);
            ((ContactsPayload)first.MsgPayload).ToBuilder().AddContacts(Contact.CreateBuilder().Build());

            Assert.Equal(firstBytes, first.MsgByteString.ToByteArray());
            var payload = Wire.Read(firstBytes);
            // The sequence id is still 1, and the contact in field 2 is still Ann.
            Assert.Equal(1L, Wire.Message(payload, 1)[2].Single());
            Assert.Equal("Ann", Wire.Text(Wire.Message(payload, 2), 1));
        }
    }
}
