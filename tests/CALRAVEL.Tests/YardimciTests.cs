using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace CALRAVEL.Tests
{
    public class YardimciTests
    {
        [Fact]
        public void IsimSuzgeciVeDonusturmeKurallari()
        {
            // The name filter of card registration lets letters, Turkish letters, digits, '-', '.',
            // spaces and backspace through, and nothing that would end a quoted SQL value.
            foreach (char c in "aZ9-.şİ \b")
            {
                var e = new KeyPressEventArgs(c); Data.txtKontrol(null, e); Assert.False(e.Handled, c.ToString());
            }
            foreach (char c in "'\";%")
            {
                var e = new KeyPressEventArgs(c); Data.txtKontrol(null, e); Assert.True(e.Handled, c.ToString());
            }
            // enBuyukNo of an empty table gives no number, which counts as 0.
            Assert.Equal(new[] { 12, 0, 0 }, new[] { "12", "", "x" }.Select(s => s.ToInt32()));
            Assert.Equal(new[] { true, false, true, false }, new[] { "1", "0", "True", "10" }.Select(s => s.ToBoolean()));
            Assert.True("2026-12-10 22:01:00".IsDate());
            Assert.False("Kapı".IsDate());
            Assert.True("0123".IsNumeric());
            Assert.False("-1".IsNumeric());
        }
    }
}
