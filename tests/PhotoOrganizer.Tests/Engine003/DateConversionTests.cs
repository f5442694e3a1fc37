using System;
using QuareRel.Engine.Utility;
using Xunit;

namespace PhotoOrganizer.Tests.Engine003
{
    // Dates from the backup service come as day-first text with seconds.
    public class DateConversionTests
    {
        [Fact]
        public void StringToDate_ReadsDayFirstText_AndRefusesMonthFirstText()
        {
            Engine003Env.Init();
            DateTime dtDate;
            Assert.True(cDateConversion.StringToDate("31/12/2023 23:59:59", out dtDate));
            Assert.Equal(new DateTime(2023, 12, 31, 23, 59, 59), dtDate);

            Assert.False(cDateConversion.StringToDate("12/31/2023 23:59:59", out dtDate));
            Assert.Equal(DateTime.MinValue, dtDate);
        }
    }
}
