/*
 * Testimonial row held by the context; ImageName names its uploaded file.
 */
namespace Medicio.DAL.Models
{
    public class Testimonials
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public string ImageName { get; set; }
    }
}
