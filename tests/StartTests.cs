using Assets.Scripts.Com;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class StartTests
    {
        [Fact]
        public void LogoPlaysTheComicAndEndsInTheRoomMenu()
        {
            Play.Start("Logo");
            Play.Wait(30f);
            Assert.NotNull(Play.Find("Menu_Close"));
        }
    }
}
