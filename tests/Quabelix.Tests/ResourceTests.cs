using System.Resources;
using Quabelix.LanguageResource;
using Xunit;

namespace Quabelix.Tests
{
    public class ResourceTests
    {
        [Fact]
        public void EveryLanguage_HoldsDesignerKeyAndLiteralOnlyKey()
        {
            foreach (ResourceManager rm in new[] { DisplayString_EN.ResourceManager, DisplayString_CN.ResourceManager, DisplayString_JP.ResourceManager })
            {
                Assert.False(string.IsNullOrEmpty(rm.GetString("rstr_tblock_unit_name_unknown")));
                // looked up by literal (Tab3_Collection_SubnetGateway) but declared by no Designer class
                Assert.False(string.IsNullOrEmpty(rm.GetString("rstr_message_subnetmaskwrong")));
            }
        }
    }
}
