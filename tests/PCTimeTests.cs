using Talmenix.ParentCenter.Core;
using Xunit;

namespace Qiqi.Tests
{
    public class PCTimeTests
    {
        [Fact]
        public void ParseNormalisesCarry()
        {
            var t = PCTime.Parse("1:75:130");
            Assert.Equal(new[] { 2, 17, 10 }, new[] { t.Hour, t.Minute, t.Second });
            Assert.Equal(5, PCTime.Parse("5").Hour);
        }

        [Fact]
        public void AddAndSubtractCarryAndBorrow()
        {
            var sum = new PCTime(1, 50, 40) + new PCTime(0, 20, 30);
            Assert.Equal(new[] { 2, 11, 10 }, new[] { sum.Hour, sum.Minute, sum.Second });
            var diff = new PCTime(2, 0, 10) - new PCTime(0, 30, 20);
            Assert.Equal(new[] { 1, 29, 50 }, new[] { diff.Hour, diff.Minute, diff.Second });
        }

        [Fact]
        public void CompareAndFormat()
        {
            Assert.True(new PCTime(1, 2, 3) > new PCTime(1, 2, 2));
            Assert.False(new PCTime(0, 59, 0) > new PCTime(1, 0, 0));
            Assert.Equal("01:05", new PCTime(1, 5, 0).ToString("HH:MM"));
            Assert.Equal("1小时5分钟", new PCTime(1, 5, 0).ToString());
            Assert.Equal(65, new PCTime(1, 5, 0).ToMinute());
        }
    }
}
