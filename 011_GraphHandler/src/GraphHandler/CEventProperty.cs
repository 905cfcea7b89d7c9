/*
 * These classes hold no logic and only carry values between C# objects and calendar and event
 * JSON. An event nests a ContentBody and two DTime values, which are declared with the message
 * classes. It also nests a Recipient organizer, attendee, location, recurrence and response
 * objects, and SingleExtendedProperty entries, so a whole event reads or writes as one nested
 * document. String, array and class members can stay null. Bool, int and double members always
 * hold a value, which is false or zero when never set.
 */
using System.Collections.Generic;

namespace GraphHandler
{
    /// <summary>Graph JSON bodies of calendars and events; property names are the JSON names.</summary>
    public class CCalendarProperty
    {
        public string id { get; set; }
        public string name { get; set; }
        public string color { get; set; }
        public string hexColor { get; set; }
        /// <summary>
        /// This is false both when the calendar is not the default and when the JSON leaves the
        /// field out, because a bool cannot be null.
        /// </summary>
        public bool isDefaultCalendar { get; set; }
        public string changeKey { get; set; }
        public bool canShare { get; set; }
        public bool canViewPrivateItems { get; set; }
        public bool canEdit { get; set; }
        public bool isTallyingResponses { get; set; }
        public bool isRemovable { get; set; }
        public string defaultOnlineMeetingProvider { get; set; }
        /// <summary>
        /// This is null when the JSON carries no owner; it holds only a name and an address.
        /// </summary>
        public OwnerProperty owner { get; set; }
        public List<string> allowedOnlineMeetingProviders { get; set; }
    }

    public class OwnerProperty
    {
        public string name { get; set; }
        public string address { get; set; }
    }

    public class CEventProperty
    {
        public string subject { get; set; }
        public ContentBody body { get; set; }
        /// <summary>
        /// start and end each pair a date-time value with its own time zone name, so the two ends
        /// of an event can be given in different zones.
        /// </summary>
        public DTime start { get; set; }
        public DTime end { get; set; }
        public string originalStartTimeZone { get; set; }
        public string originalEndTimeZone { get; set; }
        public bool isAllDay { get; set; }
        public bool isDraft { get; set; }
        public bool isReminderOn { get; set; }
        public bool allowNewTimeProposals { get; set; }
        public bool responseRequested { get; set; }
        public bool hasAttachments { get; set; }
        public bool hideAttendees { get; set; }
        public string importance { get; set; }
        public string showAs { get; set; }
        public string sensitivity { get; set; }
        public string transactionId { get; set; }
        public string changeKey { get; set; }
        public string lastModifiedDateTime { get; set; }
        public string createdDateTime { get; set; }
        public string[] categories { get; set; }
        public Recipient organizer { get; set; }
        /// <summary>
        /// Each attendee reuses EmailAdddress for the address and name, and keeps its type as a
        /// plain string.
        /// </summary>
        public List<AttendeesProperty> attendees { get; set; }
        public RecurrenceProperty recurrence { get; set; }
        public List<Location> locations { get; set; }
        public ResposneStatus responseStatus { get; set; }
        /// <summary>
        /// These are id and value pairs, the same SingleExtendedProperty list that messages carry.
        /// </summary>
        public List<SingleExtendedProperty> singleValueExtendedProperties { get; set; }
    }

    public class AttendeesProperty
    {
        public string type { get; set; }
        public EmailAdddress emailAddress { get; set; }
    }

    public class Location
    {
        public string displayName { get; set; }
        public string locationUri { get; set; }
        public LocAddress address { get; set; }
        /// <summary>
        /// This is null when the location has no coordinates; latitude and longitude are doubles
        /// here.
        /// </summary>
        public locCordinates coordinates { get; set; }
    }

    public class LocAddress
    {
        public string street { get; set; }
        public string city { get; set; }
        public string state { get; set; }
        public string countryOrRegion { get; set; }
        public string postalCode { get; set; }
    }

    public class locCordinates
    {
        public double latitude { get; set; }
        public double longitude { get; set; }
    }

    /// <summary>One entry of the JSON list held in a calendar item's "Locations" property.</summary>
    public class DesrializeLoc
    {
        /// <summary>
        /// Unlike Location, the address parts sit flat on this class, and Latitude and Longitude
        /// are strings. Copying into locCordinates therefore needs a parse, and copying back needs
        /// formatting.
        /// </summary>
        public string DisplayName { get; set; }
        public string LocationUri { get; set; }
        public string LocationStreet { get; set; }
        public string LocationCity { get; set; }
        public string LocationState { get; set; }
        public string LocationCountry { get; set; }
        public string LocationPostalCode { get; set; }
        public string Latitude { get; set; }
        public string Longitude { get; set; }
    }

    public class ResposneStatus
    {
        public string response { get; set; }
    }

    public class onlineMeetingInfo
    {
        public string joinUrl { get; set; }
    }

    /// <summary>Recurrence of an event or a To Do task.</summary>
    public class RecurrenceProperty
    {
        public recurrencePattern pattern { get; set; }
        public recurrenceRange range { get; set; }
    }

    public class recurrencePattern
    {
        public string type { get; set; }
        /// <summary>
        /// interval, month and dayOfMonth read as zero when the JSON leaves them out, not as
        /// missing.
        /// </summary>
        public int interval { get; set; }
        public int month { get; set; }
        public int dayOfMonth { get; set; }
        public string[] daysOfWeek { get; set; }
        public string firstDayOfWeek { get; set; }
        public string index { get; set; }
    }

    public class recurrenceRange
    {
        public string type { get; set; }
        /// <summary>
        /// The dates and the time zone stay strings and are not parsed here; numberOfOccurrences is
        /// zero when absent.
        /// </summary>
        public string startDate { get; set; }
        public string endDate { get; set; }
        public string recurrenceTimeZone { get; set; }
        public int numberOfOccurrences { get; set; }
    }
}
