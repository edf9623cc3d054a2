using System.Collections.Generic;
using System.Reflection;
using System.Resources;
using Quabelix.LanguageResource;
using Xunit;

namespace Quabelix.Tests
{
    public class ResourceTests
    {
        // Every key a Designer class declares, and a key looked up only by literal, has a text in
        // each language's table.
        [Fact]
        public void EveryLanguage_HoldsEveryKeyTheCodeLooksUp()
        {
            List<string> keys = new List<string> { "rstr_message_subnetmaskwrong" }; // literal in Tab3_Collection_SubnetGateway
            foreach (System.Type designer in new[] { typeof(DisplayString_EN), typeof(DisplayString_CN), typeof(DisplayString_JP) })
            {
                foreach (PropertyInfo p in designer.GetProperties(BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public))
                {
                    if (p.PropertyType == typeof(string))
                    {
                        keys.Add(p.Name);
                    }
                }
            }
            foreach (ResourceManager rm in new[] { DisplayString_EN.ResourceManager, DisplayString_CN.ResourceManager, DisplayString_JP.ResourceManager })
            {
                Assert.All(keys, k => Assert.False(string.IsNullOrEmpty(rm.GetString(k)), k));
            }
        }
    }
}
