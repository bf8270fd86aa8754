using Ixtelin.MayaMiniAnalog.UI;
using Xunit;

namespace Ixtelin.Tests
{
    public class DifferentKeysPerLayoutGetterTests
    {
        [Fact]
        public void Layout7GivesTheNordicEscAssignment()
        {
            var keys = DifferentKeysPerLayoutGetter.GetDifferentKeysPerLayout(7, "ESC");

            Assert.IsType<DifferentKeysPerLayoutNordic>(keys);
            var assignment = keys.GetButtonAssignment;
            Assert.Equal("ESC", assignment.ButtonKey);
            Assert.Equal("`~", assignment.DefaultValue);
            Assert.Equal("ESC", assignment.SecondaryAssignmentValue);
        }

        [Fact]
        public void OtherLayoutsHaveNoOverrides()
        {
            Assert.Null(DifferentKeysPerLayoutGetter.GetDifferentKeysPerLayout(0, "ESC"));
        }
    }
}
