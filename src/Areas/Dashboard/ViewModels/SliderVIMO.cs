/*
 * View models for the dashboard's slider screens: a short list row, a full details view, and a
 * create or edit form that carries an uploaded image alongside the stored image name.
 */
using System.ComponentModel.DataAnnotations;
namespace Medicio.PL.Areas.Dashboard.ViewModels.SliderVIMO
{
    public class SliderVM
    {
        public int Id { get; set; }
        public string Title { get; set; }
        public string ImageName { get; set; }
    }
    public class SliderDetailsVM
    {
        public int Id { get; set; }
        public string Title { get; set; }
        public string Description { get; set; }
        public string ImageName { get; set; }
    }
    public class SliderFormVM
    {
        public int Id { get; set; }
        public string Title { get; set; }
        public string Description { get; set; }
        public string ImageName { get; set; }
        /// <summary>
        /// Model validation reports an error when no file is posted; the tests show Edit still
        /// saves in that case.
        /// </summary>
        [Required]
        public IFormFile Image { get; set; }
    }
}
