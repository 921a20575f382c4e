/*
 * Checks that a newly created DeviceDriver reports MainActivity and a screen starting with the
 * login heading.
 */
using StandIn;
using Xunit;

namespace ObvaTia.Tests
{
    public class StartTests : PhoneTest
    {
        public StartTests(ServerFixture fixture) : base(fixture)
        {
        }

        [Fact]
        public void J1_MainActivityStartsOnLogin()
        {
            var phone = new DeviceDriver();

            Assert.IsType<ObvaTia.Droid.MainActivity>(phone.Activity);
            // Only the prefix is matched, so the text after the heading may vary.
            Assert.StartsWith("== Login", phone.Screen);
        }
    }
}
