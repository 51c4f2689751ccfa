/*
 * These tests check that Utilities.GetEdad counts whole years around the 30th birthday: on the
 * day, the day before and the day after. Two more cases cover a birth time late in the day and a
 * birth today.
 */
using System;
using Xunit;
using ZENVEFEN.Zenrolix.PrestamoAutos.Commons;

namespace Prendario.Tests.PrestamoAutos
{
    /// <summary>Commons.Utilities.GetEdad gives the age in whole years, around a birthday.</summary>
    public class UtilitiesTests
    {
        [Fact]
        public void OnTheBirthdayTheYearCounts()
        {
            Assert.Equal(30, Utilities.GetEdad(DateTime.Today.AddYears(-30)));
        }

        [Fact]
        public void TheDayBeforeTheBirthdayItDoesNot()
        {
            Assert.Equal(29, Utilities.GetEdad(DateTime.Today.AddYears(-30).AddDays(1)));
        }

        [Fact]
        public void TheDayAfterTheBirthdayItStillCounts()
        {
            Assert.Equal(30, Utilities.GetEdad(DateTime.Today.AddYears(-30).AddDays(-1)));
        }

        [Fact]
        public void TheTimeOfDayOfTheBirthDateDoesNotMatter()
        {
            // The birth moment is 23 hours after midnight today, yet the age stays 65, so only the
            // date part counts.
            Assert.Equal(65, Utilities.GetEdad(DateTime.Today.AddYears(-65).AddHours(23)));
        }

        [Fact]
        public void BornTodayIsZero()
        {
            Assert.Equal(0, Utilities.GetEdad(DateTime.Today));
        }
    }
}
