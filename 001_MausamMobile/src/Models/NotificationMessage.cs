/*
 * Plain text fields for one notification: station id, title, message, type and color code, all
 * kept as strings.
 */
using IO.Swagger.Model;
using SQLite;
using System;

namespace Mausam.Mobile.Models
{
    public class NotificationMessage
    {
        public string StationId { get; set; }

        public string Title { get; set; }

        public string Message { get; set; }

        public string Type { get; set; }

        public string ColorCode { get; set; }
    }
}
