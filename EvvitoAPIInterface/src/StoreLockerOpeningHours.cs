/*
 * Holds one day's opening times for a store or locker, including a lunch break, all kept as
 * unparsed strings.
 */
using System;

namespace Evvito.API.Interface
{
    public class StoreLockerOpeningHours
    {
        public string DayOfWeek { get; set; }
        public string TimeOpen { get; set; }
        public string TimeClose { get; set; }
        public string TimeCloseForLunch { get; set; }
        public string TimeOpenAfterLunch { get; set; }
    }
}
