using System.Collections.Generic;
using Newtonsoft.Json;

namespace GraphHandler
{
    /// <summary>Graph JSON bodies of To Do lists and task attachments; property names are the JSON names.</summary>
    public class TodoListProperty
    {
        public string id { get; set; }
        public string displayName { get; set; }
    }

    /// <summary>One page of To Do lists.</summary>
    public class TodoList
    {
        public List<TodoListProperty> value { get; set; }
        [JsonProperty("@odata.nextLink")]
        public string odatanextLink { get; set; }
    }

    public class TodoAttachments
    {
        [JsonProperty("@odata.type")]
        public string odataType { get; set; } = "#microsoft.graph.taskFileAttachment";
        public string name { get; set; }
        public string contentType { get; set; }
        public string contentBytes { get; set; }
    }

    public class CheckListProperty
    {
        public string displayName { get; set; }
        public bool isChecked { get; set; }
        public string checkedDateTime { get; set; }
    }

    /// <summary>The JSON held in a task's "IOpenTypedFacet.Com_Microsoft_Todo_Subtasks" property.</summary>
    public class checkProperty
    {
        public List<checkItemProperty> value { get; set; }
    }

    public class checkItemProperty
    {
        public string Subject { get; set; }
        public bool IsCompleted { get; set; }
        public object CompletedDateTime { get; set; }
    }
}
