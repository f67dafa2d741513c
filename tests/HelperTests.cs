/*
 * Checks the two text helpers: which strings pass as an artist and title, and how a long marker
 * inside a song name is handled, dropped at the end and turned into a line break in the middle.
 */
using VeldaRex;
using Xunit;

namespace Tests
{
    public class HelperTests
    {
        [Fact]
        public void TitlesAreScreened()
        {
            Assert.False(Helper.ValidateArtistAndTitle(null));
            Assert.False(Helper.ValidateArtistAndTitle("X"));
            Assert.False(Helper.ValidateArtistAndTitle("2015"));
            Assert.True(Helper.ValidateArtistAndTitle("Los Andinos - Cielo de Cusco"));
        }

        [Fact]
        public void BadSongNamesAreTakenOutOrMadeALineBreak()
        {
            Assert.Equal("Los Andinos - Cielo de Cusco", Helper.RemoveBadSongNames("Los Andinos - Cielo de Cusco" + "fLFIU5KW3F0hXgB942.C6N4ot120LDfJiC54I.5JbCaSnoUhs"));
            // This marker differs from the one above in its last part.
            Assert.Equal("Los Andinos" + System.Environment.NewLine + "Cielo de Cusco", Helper.RemoveBadSongNames("Los Andinos" + "fLFIU5KW3F0hXgB942.C6N4ot120LDfJiC54I.qZGChNTpXXc" + "Cielo de Cusco"));
        }
    }
}
