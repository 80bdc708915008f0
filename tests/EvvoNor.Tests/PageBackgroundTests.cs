/*
 * Checks that EnityWindow gives BackIcon as the picked icon's Path, both from BackIconObj and from
 * only its saved ID, which is looked up in the static EnityIcon.All.
 */
using EvvoNor.Enity;
using Xunit;

namespace EvvoNor.Tests
{
    /// <summary>
    /// A page keeps the background icon picked for it.
    /// </summary>
    public class PageBackgroundTests
    {
        [Fact]
        public void PageBackgroundIsThePickedIconAlsoFromTheSavedId()
        {
            var icon = new EnityIcon { ID = "page-background", Path = "img/page-background.png" };
            EnityIcon.All.Add(icon);
            try
            {
                var win = new EnityWindow { BackIconObj = icon };
                Assert.Equal("img/page-background.png", win.BackIcon);
                Assert.Equal("img/page-background.png", new EnityWindow { BackIconObjID = win.BackIconObjID }.BackIcon);
            }
            finally
            {
                // Removing the icon keeps the shared EnityIcon.All as it was before the test.
                EnityIcon.All.Remove(icon);
            }
        }
    }
}
