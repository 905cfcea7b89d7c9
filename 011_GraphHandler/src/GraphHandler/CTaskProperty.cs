/*
 * Describes one task as settable properties whose lowercase names match JSON keys, so Json.NET can
 * map them by name. Nested values use DTime, RecurrenceProperty, ContentBody and
 * CheckListProperty.
 */
using System.Collections.Generic;
using Newtonsoft.Json.Converters;

namespace GraphHandler {
    public class CTaskProperty
    {
        public string title { get; set; }

        public string status { get; set; }

        public DTime reminderDateTime { get; set; }
        public DTime startDateTime { get; set; }
        public DTime dueDateTime { get; set; }
        public DTime completedDateTime { get; set; }
        public RecurrenceProperty recurrence { get; set; }
        /// <summary>
        /// Unlike the DTime fields, these two timestamps stay as raw strings and are not parsed.
        /// </summary>
        public string lastModifiedDateTime { get; set; }
        public string createdDateTime { get; set; }
        public bool isReminderOn { get; set; }
        public string importance { get; set; }
        public List<string> categories { get; set; }
        public ContentBody body { get; set; }
        public List<CheckListProperty> checklistItems { get; set; }
    }
}
