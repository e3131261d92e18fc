using System.Collections.Generic;
using System.Linq;
using Dallatia.Mobile.EAM.Core.Helpers;
using Xunit;

namespace DallatiaMobileEAM.Tests
{
    public class RuleTests
    {
        [Fact]
        public void UserLookupIsSentInChunksOfThirty()
        {
            var ids = Enumerable.Range(1, 65).Select(i => "E" + i).ToList();

            List<List<string>> chunks = ids.SplitList<string>(30);

            Assert.Equal(new[] { 30, 30, 5 }, chunks.Select(c => c.Count));
            Assert.Equal(ids, chunks.SelectMany(c => c));
        }
    }
}
