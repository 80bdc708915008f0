using EvvoNor.Enity;
using Xunit;

namespace EvvoNor.Tests
{
    /// <summary>
    /// Issue 14: a page keeps the background icon picked for it.
    /// </summary>
    public class SlipTests
    {
        [Fact]
        public void PageBackgroundIsThePickedIconAlsoFromTheSavedId()
        {
            var icon = new EnityIcon { ID = "slip14", Path = "img/slip14.png" };
            EnityIcon.All.Add(icon);
            try
            {
                var win = new EnityWindow { BackIconObj = icon };
                Assert.Equal("img/slip14.png", win.BackIcon);
                Assert.Equal("img/slip14.png", new EnityWindow { BackIconObjID = win.BackIconObjID }.BackIcon);
            }
            finally
            {
                EnityIcon.All.Remove(icon);
            }
        }
    }
}
