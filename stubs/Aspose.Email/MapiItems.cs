// Stand-in for Aspose.Email (paid library, not served): MapiContact (fields from MsgReader), MapiCalendar and MapiTask (from the message's named properties) and iCalendar output.
using System;
using System.IO;
using System.Linq;
using System.Text;
using Aspose.Email.Calendar;
using MsgStorage = MsgReader.Outlook.Storage;

namespace Aspose.Email.Mapi
{
    public class MapiContactNamePropertySet { public string DisplayName, DisplayNamePrefix, GivenName, FileUnder, Surname, Generation, Nickname, MiddleName; }
    public class MapiContactPhysicalAddress { public string City, Country, PostalCode, Street, StateOrProvince; }
    public class MapiContactPhysicalAddressPropertySet { public MapiContactPhysicalAddress HomeAddress, WorkAddress, OtherAddress; }
    public class MapiElectronicAddress { public string DisplayName, EmailAddress, FaxNumber; }
    public class MapiContactElectronicAddressPropertySet { public MapiElectronicAddress Email1, Email2, Email3, HomeFax, BusinessFax, PrimaryFax; }
    public class MapiContactPersonalInfoPropertySet { public string SpouseName, BusinessHomePage, InstantMessagingAddress, FreeBusyLocation; }
    public class MapiContactProfessionalPropertySet { public string Assistant, CompanyName, DepartmentName, Profession, ManagerName, OfficeLocation, Title; }
    public class MapiContactEventPropertySet { public DateTime Birthday; }

    public class MapiContactTelephonePropertySet
    {
        public string CallbackTelephoneNumber, PrimaryTelephoneNumber, OtherTelephoneNumber, RadioTelephoneNumber, CompanyMainTelephoneNumber,
            PagerTelephoneNumber, CarTelephoneNumber, AssistantTelephoneNumber, HomeTelephoneNumber, Home2TelephoneNumber, BusinessTelephoneNumber,
            Business2TelephoneNumber, MobileTelephoneNumber, TtyTddPhoneNumber, TelexNumber, IsdnNumber;
    }

    public class MapiContact : MapiMessageItemBase
    {
        /// <summary>Fields come from MsgReader's contact; the few it lacks from the property bag.</summary>
        internal MapiContact(MapiMessage message, MsgStorage.Contact c)
        {
            CopyFrom(message);
            Guid address = PropertyDescriptor.PSETID_Address;
            NameInfo = new MapiContactNamePropertySet
            {
                DisplayName = c?.DisplayName ?? Properties.Get<string>(0x3001001F), DisplayNamePrefix = c?.Prefix, GivenName = c?.GivenName,
                Surname = c?.SurName, Generation = c?.Generation, MiddleName = c?.MiddleName,
                Nickname = Properties.Get<string>(0x3A4F001F), FileUnder = Properties.GetNamed<string>(address, 0x8005)
            };
            PhysicalAddresses = new MapiContactPhysicalAddressPropertySet
            {
                HomeAddress = new MapiContactPhysicalAddress { Street = c?.HomeAddressStreet, City = c?.HomeAddressCity, StateOrProvince = c?.HomeAddressState, PostalCode = c?.HomeAddressPostalCode, Country = c?.HomeAddressCountry },
                WorkAddress = new MapiContactPhysicalAddress { Street = c?.BusinessAddressStreet, City = c?.BusinessAddressCity, StateOrProvince = c?.BusinessAddressState, PostalCode = c?.BusinessAddressPostalCode, Country = c?.BusinessAddressCountry },
                OtherAddress = new MapiContactPhysicalAddress { Street = c?.OtherAddressStreet, City = c?.OtherAddressCity, StateOrProvince = c?.OtherAddressState, PostalCode = c?.OtherAddressPostalCode, Country = c?.OtherAddressCountry }
            };
            ElectronicAddresses = new MapiContactElectronicAddressPropertySet
            {
                Email1 = new MapiElectronicAddress { EmailAddress = c?.Email1EmailAddress, DisplayName = c?.Email1DisplayName },
                Email2 = new MapiElectronicAddress { EmailAddress = c?.Email2EmailAddress, DisplayName = c?.Email2DisplayName },
                Email3 = new MapiElectronicAddress { EmailAddress = c?.Email3EmailAddress, DisplayName = c?.Email3DisplayName },
                HomeFax = new MapiElectronicAddress { FaxNumber = c?.HomeFaxNumber },
                BusinessFax = new MapiElectronicAddress { FaxNumber = c?.BusinessFaxNumber },
                PrimaryFax = new MapiElectronicAddress { FaxNumber = c?.PrimaryFaxNumber }
            };
            Telephones = new MapiContactTelephonePropertySet
            {
                CallbackTelephoneNumber = c?.CallbackTelephoneNumber, PrimaryTelephoneNumber = c?.PrimaryTelephoneNumber, OtherTelephoneNumber = c?.OtherTelephoneNumber,
                RadioTelephoneNumber = c?.RadioTelephoneNumber, CompanyMainTelephoneNumber = c?.CompanyMainTelephoneNumber, PagerTelephoneNumber = c?.BeeperTelephoneNumber,
                CarTelephoneNumber = c?.CarTelephoneNumber, AssistantTelephoneNumber = c?.AssistantTelephoneNumber, HomeTelephoneNumber = c?.HomeTelephoneNumber,
                Home2TelephoneNumber = c?.HomeTelephoneNumber2, BusinessTelephoneNumber = c?.BusinessTelephoneNumber, Business2TelephoneNumber = c?.BusinessTelephoneNumber2,
                MobileTelephoneNumber = c?.CellularTelephoneNumber, TtyTddPhoneNumber = c?.TextTelephone, TelexNumber = c?.TelexNumber, IsdnNumber = c?.ISDNNumber
            };
            PersonalInfo = new MapiContactPersonalInfoPropertySet
            {
                SpouseName = c?.SpouseName, BusinessHomePage = c?.BusinessHomePage, InstantMessagingAddress = c?.InstantMessagingAddress,
                FreeBusyLocation = Properties.GetNamed<string>(address, 0x80D8)
            };
            ProfessionalInfo = new MapiContactProfessionalPropertySet
            {
                Assistant = c?.AssistantName, CompanyName = c?.Company, DepartmentName = c?.Department, Profession = c?.Profession, Title = c?.Function,
                ManagerName = Properties.Get<string>(0x3A4E001F), OfficeLocation = Properties.Get<string>(0x3A19001F)
            };
            Events = new MapiContactEventPropertySet { Birthday = c?.Birthday?.UtcDateTime ?? default(DateTime) };
        }

        public MapiContactNamePropertySet NameInfo { get; }
        public MapiContactPhysicalAddressPropertySet PhysicalAddresses { get; }
        public MapiContactElectronicAddressPropertySet ElectronicAddresses { get; }
        public MapiContactTelephonePropertySet Telephones { get; }
        public MapiContactPersonalInfoPropertySet PersonalInfo { get; }
        public MapiContactProfessionalPropertySet ProfessionalInfo { get; }
        public MapiContactEventPropertySet Events { get; }
    }

    public enum MapiCalendarBusyStatus { Free = 0, Tentative = 1, Busy = 2, OutOfOffice = 3 }
    public enum MapiTaskStatus { NotStarted = 0, InProgress = 1, Complete = 2, Waiting = 3, Deferred = 4 }
    public enum MapiCalendarRecurrenceFrequency { Daily = 0x200A, Weekly = 0x200B, Monthly = 0x200C, Yearly = 0x200D }
    public enum MapiCalendarRecurrencePatternType { Day = 0, Week = 1, Month = 2, MonthNth = 3, MonthEnd = 4, HjMonth = 10, HjMonthNth = 11, HjMonthEnd = 12 }
    public enum MapiCalendarRecurrenceEndType { EndAfterDate = 0x2021, EndAfterNOccurrences = 0x2022, NeverEnd = 0x2023 }
    public enum MapiCalendarRecurrencePatternPosition { None = 0, First = 1, Second = 2, Third = 3, Fourth = 4, Last = 5 }

    [Flags]
    public enum MapiCalendarDayOfWeek { Sunday = 0x1, Monday = 0x2, Tuesday = 0x4, Wednesday = 0x8, Thursday = 0x10, Friday = 0x20, Saturday = 0x40 }

    /// <summary>A recurrence (MS-OXOCAL RecurrencePattern); Period is in the frequency's own unit (days, weeks, months or years).</summary>
    public class MapiCalendarRecurrencePattern
    {
        public MapiCalendarRecurrenceFrequency Frequency { get; set; }
        public MapiCalendarRecurrencePatternType PatternType { get; set; }
        public uint Period { get; set; }
        public System.DayOfWeek WeekStartDay { get; set; }
        public MapiCalendarRecurrenceEndType EndType { get; set; }
        public uint OccurrenceCount { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }

        internal static MapiCalendarRecurrencePattern Parse(byte[] data)
        {
            if (data == null || data.Length < 22)
                return null;
            int iType = BitConverter.ToUInt16(data, 6);
            int o = 22;
            MapiCalendarRecurrencePattern pattern;
            switch (iType)
            {
                case 1:
                    pattern = new MapiCalendarWeeklyRecurrencePattern { DayOfWeek = (MapiCalendarDayOfWeek)BitConverter.ToInt32(data, o) };
                    o += 4;
                    break;
                case 3:
                case 11:
                    pattern = new MapiCalendarMonthlyNthRecurrencePattern { DayOfWeek = (MapiCalendarDayOfWeek)BitConverter.ToInt32(data, o), Position = (MapiCalendarRecurrencePatternPosition)Math.Min(BitConverter.ToInt32(data, o + 4), 5) };
                    o += 8;
                    break;
                case 0:
                    pattern = new MapiCalendarRecurrencePattern();
                    break;
                default:
                    pattern = new MapiCalendarMonthlyRecurrencePattern { Day = BitConverter.ToUInt32(data, o) };
                    o += 4;
                    break;
            }
            pattern.Frequency = (MapiCalendarRecurrenceFrequency)BitConverter.ToUInt16(data, 4);
            pattern.PatternType = (MapiCalendarRecurrencePatternType)iType;
            // The stored period is in minutes for a daily pattern and in months for yearly ones.
            uint uPeriod = BitConverter.ToUInt32(data, 14);
            pattern.Period = iType == 0 ? uPeriod / 1440 : pattern.Frequency == MapiCalendarRecurrenceFrequency.Yearly ? uPeriod / 12 : uPeriod;
            uint uEndType = BitConverter.ToUInt32(data, o);
            pattern.EndType = uEndType == 0x2021 || uEndType == 0x2022 ? (MapiCalendarRecurrenceEndType)uEndType : MapiCalendarRecurrenceEndType.NeverEnd;
            pattern.OccurrenceCount = BitConverter.ToUInt32(data, o + 4);
            pattern.WeekStartDay = (System.DayOfWeek)BitConverter.ToInt32(data, o + 8);
            o += 12;
            // Deleted and modified occurrences are only skipped over here and are not kept on the
            // pattern, whereas Aspose.Email's recurrence pattern exposes them, for example through
            // its deleted instance dates.
            o += 4 + 4 * BitConverter.ToInt32(data, o);   // deleted instance dates
            o += 4 + 4 * BitConverter.ToInt32(data, o);   // modified instance dates
            pattern.StartDate = new DateTime(1601, 1, 1).AddMinutes(BitConverter.ToUInt32(data, o));
            pattern.EndDate = new DateTime(1601, 1, 1).AddMinutes(BitConverter.ToUInt32(data, o + 4));
            return pattern;
        }
    }

    public class MapiCalendarWeeklyRecurrencePattern : MapiCalendarRecurrencePattern
    {
        public MapiCalendarDayOfWeek DayOfWeek { get; set; }
    }

    public class MapiCalendarMonthlyRecurrencePattern : MapiCalendarRecurrencePattern
    {
        public uint Day { get; set; }
    }

    public class MapiCalendarMonthlyNthRecurrencePattern : MapiCalendarRecurrencePattern
    {
        public MapiCalendarRecurrencePatternPosition Position { get; set; }
        public MapiCalendarDayOfWeek DayOfWeek { get; set; }
    }

    public class MapiCalendarTimeZone
    {
        public string KeyName { get; set; }

        /// <summary>TZDEFINITION: versions (2 bytes), header size (2), reserved (2), key name length in characters (2), key name.</summary>
        internal static MapiCalendarTimeZone Parse(byte[] data)
        {
            int iLength = data != null && data.Length >= 8 ? 2 * BitConverter.ToUInt16(data, 6) : -1;
            return iLength < 0 || data.Length < 8 + iLength ? null : new MapiCalendarTimeZone { KeyName = Encoding.Unicode.GetString(data, 8, iLength) };
        }
    }

    public class MapiCalendarEventRecurrence
    {
        public MapiCalendarRecurrencePattern RecurrencePattern { get; set; }
        public MapiCalendarTimeZone AppointmentTimeZoneDefinitionRecur { get; set; }
    }

    public class MapiCalendarAttendees
    {
        public MapiRecipientCollection AppointmentRecipients { get; set; }
    }

    public class MapiCalendar : MapiMessageItemBase
    {
        readonly byte[] m_GlobalObjectId;

        internal MapiCalendar(MapiMessage message)
        {
            CopyFrom(message);
            Guid appointment = PropertyDescriptor.PSETID_Appointment;
            StartDate = Properties.GetNamed<DateTime>(appointment, 0x820D);
            EndDate = Properties.GetNamed<DateTime>(appointment, 0x820E);
            Location = Properties.GetNamed<string>(appointment, 0x8208);
            BusyStatus = (MapiCalendarBusyStatus)Properties.GetNamed<int>(appointment, 0x8205);
            IsAllDay = Properties.GetNamed<bool>(appointment, 0x8215);
            AppointmentCounterProposal = Properties.GetNamed<bool>(appointment, 0x8257);
            ReminderSet = Properties.GetNamed<bool>(PropertyDescriptor.PSETID_Common, 0x8503);
            StartDateTimeZone = MapiCalendarTimeZone.Parse(Properties.GetNamed<byte[]>(appointment, 0x825E));
            EndDateTimeZone = MapiCalendarTimeZone.Parse(Properties.GetNamed<byte[]>(appointment, 0x825F));
            MapiCalendarRecurrencePattern pattern = MapiCalendarRecurrencePattern.Parse(Properties.GetNamed<byte[]>(appointment, 0x8216));
            if (pattern != null)
                Recurrence = new MapiCalendarEventRecurrence { RecurrencePattern = pattern, AppointmentTimeZoneDefinitionRecur = MapiCalendarTimeZone.Parse(Properties.GetNamed<byte[]>(appointment, 0x8260)) };
            Organizer = new MapiElectronicAddress { DisplayName = message.SenderName, EmailAddress = message.SenderSmtpAddress };
            Attendees = new MapiCalendarAttendees { AppointmentRecipients = message.Recipients };
            m_GlobalObjectId = Properties.GetNamed<byte[]>(PropertyDescriptor.PSETID_Meeting, 0x0003);
        }

        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }
        public MapiCalendarTimeZone StartDateTimeZone { get; set; }
        public MapiCalendarTimeZone EndDateTimeZone { get; set; }
        public bool IsAllDay { get; set; }
        public string Location { get; set; }
        public MapiCalendarBusyStatus BusyStatus { get; set; }
        public bool ReminderSet { get; set; }
        public bool AppointmentCounterProposal { get; set; }
        public MapiElectronicAddress Organizer { get; set; }
        public MapiCalendarAttendees Attendees { get; set; }
        public MapiCalendarEventRecurrence Recurrence { get; set; }

        /// <summary>Writes the appointment as one iCalendar (RFC 5545) VEVENT, UTF-8.</summary>
        public void Save(Stream stream, AppointmentSaveFormat format)
        {
            // In this stub the format argument is never read, so every call writes iCalendar text,
            // while Aspose.Email saves by the chosen format, which includes MSG as well as ICS.
            StringBuilder ics = new StringBuilder();
            void Line(string s)
            {
                for (; s.Length > 74; s = " " + s.Substring(74))
                    ics.Append(s, 0, 74).Append("\r\n");
                ics.Append(s).Append("\r\n");
            }
            string Text(string s) => (s ?? "").Replace("\\", "\\\\").Replace(";", "\\;").Replace(",", "\\,").Replace("\r\n", "\\n").Replace("\n", "\\n");
            string Time(DateTime d) => IsAllDay ? ";VALUE=DATE:" + d.ToLocalTime().ToString("yyyyMMdd") : ":" + d.ToUniversalTime().ToString("yyyyMMdd'T'HHmmss'Z'");

            bool bMeeting = Attendees.AppointmentRecipients.Count > 0;
            Line("BEGIN:VCALENDAR");
            Line("PRODID:-//RensaTec//Aspose.Email stand-in//EN");
            Line("VERSION:2.0");
            Line(bMeeting ? "METHOD:REQUEST" : "METHOD:PUBLISH");
            Line("BEGIN:VEVENT");
            Line("UID:" + (m_GlobalObjectId != null ? BitConverter.ToString(m_GlobalObjectId).Replace("-", "") : Guid.NewGuid().ToString()));
            Line("DTSTAMP:" + DateTime.UtcNow.ToString("yyyyMMdd'T'HHmmss'Z'"));
            Line("DTSTART" + Time(StartDate));
            Line("DTEND" + Time(EndDate));
            Line("SUMMARY:" + Text(Subject));
            if (!string.IsNullOrEmpty(Location))
                Line("LOCATION:" + Text(Location));
            if (!string.IsNullOrEmpty(Body))
                Line("DESCRIPTION:" + Text(Body));
            if (Categories?.Length > 0)
                Line("CATEGORIES:" + string.Join(",", Categories.Select(Text)));
            if (!string.IsNullOrEmpty(Organizer.EmailAddress))
                Line("ORGANIZER;CN=\"" + Organizer.DisplayName + "\":mailto:" + Organizer.EmailAddress);
            foreach (MapiRecipient attendee in Attendees.AppointmentRecipients)
            {
                string strRole = attendee.RecipientType == MapiRecipientType.MAPI_CC ? "OPT-PARTICIPANT" : attendee.RecipientType == MapiRecipientType.MAPI_BCC ? "NON-PARTICIPANT" : "REQ-PARTICIPANT";
                Line("ATTENDEE;ROLE=" + strRole + ";CN=\"" + attendee.DisplayName + "\":mailto:" + attendee.EmailAddress);
            }
            if (Recurrence?.RecurrencePattern != null)
                Line("RRULE:" + RecurrenceRule(Recurrence.RecurrencePattern));
            Line("TRANSP:" + (BusyStatus == MapiCalendarBusyStatus.Free ? "TRANSPARENT" : "OPAQUE"));
            Line("X-MICROSOFT-CDO-BUSYSTATUS:" + (BusyStatus == MapiCalendarBusyStatus.OutOfOffice ? "OOF" : BusyStatus.ToString().ToUpperInvariant()));
            Line("END:VEVENT");
            Line("END:VCALENDAR");
            byte[] bytes = Encoding.UTF8.GetBytes(ics.ToString());
            stream.Write(bytes, 0, bytes.Length);
        }

        static string RecurrenceRule(MapiCalendarRecurrencePattern pattern)
        {
            string Days(MapiCalendarDayOfWeek days) => string.Join(",", Enum.GetValues(typeof(MapiCalendarDayOfWeek)).Cast<MapiCalendarDayOfWeek>()
                .Where(x => (days & x) != 0).Select(x => x.ToString().Substring(0, 2).ToUpperInvariant()));
            StringBuilder rule = new StringBuilder("FREQ=" + pattern.Frequency.ToString().ToUpperInvariant() + ";INTERVAL=" + Math.Max(pattern.Period, 1));
            if (pattern is MapiCalendarWeeklyRecurrencePattern weekly)
                rule.Append(";BYDAY=" + Days(weekly.DayOfWeek));
            else if (pattern is MapiCalendarMonthlyNthRecurrencePattern nth)
                rule.Append(";BYDAY=" + Days(nth.DayOfWeek) + ";BYSETPOS=" + (nth.Position == MapiCalendarRecurrencePatternPosition.Last ? -1 : (int)nth.Position));
            else if (pattern is MapiCalendarMonthlyRecurrencePattern monthly)
                rule.Append(";BYMONTHDAY=" + (pattern.PatternType == MapiCalendarRecurrencePatternType.MonthEnd ? -1 : (int)monthly.Day));
            if (pattern.Frequency == MapiCalendarRecurrenceFrequency.Yearly)
                rule.Append(";BYMONTH=" + pattern.StartDate.Month);
            if (pattern.EndType == MapiCalendarRecurrenceEndType.EndAfterNOccurrences)
                rule.Append(";COUNT=" + pattern.OccurrenceCount);
            else if (pattern.EndType == MapiCalendarRecurrenceEndType.EndAfterDate)
                rule.Append(";UNTIL=" + pattern.EndDate.ToString("yyyyMMdd"));
            return rule.ToString();
        }
    }

    public class MapiTask : MapiMessageItemBase
    {
        internal MapiTask(MapiMessage message)
        {
            CopyFrom(message);
            Guid task = PropertyDescriptor.PSETID_Task;
            StartDate = Properties.GetNamed<DateTime>(task, 0x8104);
            DueDate = Properties.GetNamed<DateTime>(task, 0x8105);
            DateCompleted = Properties.GetNamed<DateTime>(task, 0x810F);
            Status = (MapiTaskStatus)Properties.GetNamed<int>(task, 0x8101);
            ReminderSet = Properties.GetNamed<bool>(PropertyDescriptor.PSETID_Common, 0x8503);
            ReminderTime = Properties.GetNamed<DateTime>(PropertyDescriptor.PSETID_Common, 0x8502);
            Recurrence = MapiCalendarRecurrencePattern.Parse(Properties.GetNamed<byte[]>(task, 0x8116));
        }

        public DateTime StartDate { get; set; }
        public DateTime DueDate { get; set; }
        public DateTime DateCompleted { get; set; }
        public DateTime ReminderTime { get; set; }
        public bool ReminderSet { get; set; }
        public MapiTaskStatus Status { get; set; }
        public MapiCalendarRecurrencePattern Recurrence { get; set; }
    }
}
