/*
 * Gives Admin and SuperAdmin users the dashboard screens for testimonial records: a list, a create
 * form, an edit form, a details page and a delete endpoint. Entities are read and written through
 * the shared database context and turned into list, form or details view models by the mapper.
 * Uploaded images go through FileSettings under the "Testimonials" folder name, and their stored
 * names are kept in ImageName.
 */
using AutoMapper;
using landing.PL.Helpers;
using Medicio.DAL.Models;
using Medicio.DLL.Data;
using Medicio.PL.Areas.Dashboard.ViewModels.TestimonialsVIMO;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
namespace Medicio.PL.Areas.Dashboard.Controllers
{
    [Authorize(Roles = "Admin,SuperAdmin")]
    [Area("Dashboard")]
    public class TestimonialsController : Controller
    {
        private readonly ApplicationDbContext context;
        private readonly IMapper mapper;

        public TestimonialsController(ApplicationDbContext context, IMapper mapper)
        {
            this.context = context;
            this.mapper = mapper;
        }
        public IActionResult Index()
        {
            List<Testimonials> testimonials = context.testimonials.ToList();
            IEnumerable<TestimonialsVM> testimonialsVM = mapper.Map<IEnumerable<TestimonialsVM>>(testimonials);
            return View(testimonialsVM);
        }
        [HttpGet]
        public IActionResult Create()
        {
            return View();
        }
        [HttpPost]
        [ValidateAntiForgeryToken]
        public IActionResult Create(TestimonialsFormVM VM)
        {
            // Validation runs before the upload, so a form with errors never writes an image file.
            if (!ModelState.IsValid)
            {
                return View(VM);
            }
            // ImageName must be filled in before the mapper builds the entity, or the new record
            // would not carry the uploaded file's name.
            VM.ImageName = FileSettings.UploadFile(VM.Image, "Testimonials");

            var testimonial = mapper.Map<Testimonials>(VM);
            context.Add(testimonial);
            context.SaveChanges();
            return RedirectToAction("Index");
        }
        public IActionResult Edit(int id)
        {
            var testimonial = context.testimonials.Find(id);

            if (testimonial == null) return NotFound();

            var VM = mapper.Map<TestimonialsFormVM>(testimonial);

            return View(VM);
        }
        [HttpPost]
        [ValidateAntiForgeryToken]
        public IActionResult Edit(TestimonialsFormVM vm)
        {
            // The id comes from the posted form, so a missing or stale id yields NotFound before
            // any file is touched.
            var testimonial = context.testimonials.Find(vm.Id);

            if (testimonial == null) return NotFound();

            // A blank file input means the current image stays, so its required-field error is
            // cleared. A new file replaces the old one only when the rest of the model validates,
            // which keeps the old picture if the form is sent back.
            if (vm.Image == null)
                ModelState.Remove("Image");
            else if (ModelState.IsValid)
            {
                FileSettings.DeleteFile(testimonial.ImageName, "Testimonials");
                vm.ImageName = FileSettings.UploadFile(vm.Image, "Testimonials");
            }

            // This second check also covers the no-image path, where the other fields have not yet
            // been tested.
            if (!ModelState.IsValid)
                return View(vm);

            mapper.Map(vm, testimonial);
            context.SaveChanges();

            return RedirectToAction("Index");
        }
        [HttpGet]
        public IActionResult Details(int id)
        {
            var testimonial = context.testimonials.Find(id);
            if (testimonial == null) return NotFound();

            var VM = mapper.Map<TestimonialsDetailsVM>(testimonial);

            return View(VM);
        }
        [HttpPost]
        [ValidateAntiForgeryToken]
        public IActionResult DeleteConfirmed(int id)
        {
            var testimonial = context.testimonials.Find(id);

            if (testimonial == null) return RedirectToAction("Index");

            // The image file is removed before the row, using the name read from the entity just
            // loaded.
            FileSettings.DeleteFile(testimonial.ImageName, "Testimonials");

            context.testimonials.Remove(testimonial);
            context.SaveChanges();

            // A JSON result is returned instead of a redirect, so the caller gets a status and
            // message it can handle.
            return Ok(new
            {
                message = "Testimonials deleted",
            });
        }
    }
}
