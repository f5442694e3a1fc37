using System;
using QuareRel.Engine.Utility;
using Xunit;

namespace PhotoOrganizer.Tests.Engine003
{
    // Dates from the backup service come as day-first text with seconds.
    [Collection("Backup engine")]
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

        // The settings database's clock with a format byte: a time near the local clock, not an exception.
        [Fact]
        public void GetDateTimeWithAFormat_GivesTheLocalTime()
        {
            Engine003Env.Init();
            DateTime dtNow = new QuareRel.Engine.Data.cSQliteFunction("Data Source=:memory:").getDateTime(0);
            Assert.True(Math.Abs((dtNow - DateTime.Now).TotalMinutes) < 1);
        }
    }
}
