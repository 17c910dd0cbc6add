/*
 * One bulletin with its title, image address and issue time.
 */
using System;

namespace IO.Swagger.Model
{
    /// <summary>
    /// A cyclone bulletin.
    /// </summary>
    public class CycloneInfoObject
    {
        public int? Id { get; set; }
        public string Title { get; set; }
        public string ImageURL { get; set; }
        public DateTime? IssueDate { get; set; }
    }
}
