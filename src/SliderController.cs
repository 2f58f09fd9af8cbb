/*
 * Serves the admin-only dashboard pages that list, create, edit, show and delete slider records.
 * Each action loads or saves Slider entities through the injected database context and converts
 * them to and from view models with the mapper. FileSettings stores and removes each slider's
 * image under the "Slider" folder name, and the stored name travels in the view model's ImageName.
 */
using AutoMapper;
using landing.PL.Helpers;
using Medicio.DAL.Models;
using Medicio.DLL.Data;
using Medicio.PL.Areas.Dashboard.ViewModels.SliderVIMO;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
namespace Medicio.PL.Areas.Dashboard.Controllers
{
    /// <summary>
    /// Only users in the Admin or SuperAdmin role can reach any action in this controller.
    /// </summary>
    [Authorize(Roles = "Admin,SuperAdmin")]
    [Area("Dashboard")]
    public class SliderController : Controller
    {
        private readonly ApplicationDbContext context;
        private readonly IMapper mapper;

        public SliderController(ApplicationDbContext context, IMapper mapper)
        {
            this.context = context;
            this.mapper = mapper;
        }
        public IActionResult Index()
        {
            List<Slider> sliders = context.sliders.ToList();
            IEnumerable<SliderVM> sliderVM = mapper.Map<IEnumerable<SliderVM>>(sliders);
            return View(sliderVM);
        }
        [HttpGet]
        public IActionResult Create()
        {
            return View();
        }
        [HttpPost]
        [ValidateAntiForgeryToken]
        public IActionResult Create(SliderFormVM VM)
        {
            // Invalid input redisplays the form before any file is written, so a rejected post
            // leaves no uploaded image behind.
            if (!ModelState.IsValid)
            {
                return View(VM);
            }
            // The stored name is set on the view model before mapping so that it is copied onto
            // the new entity.
            VM.ImageName = FileSettings.UploadFile(VM.Image, "Slider");

            var slider = mapper.Map<Slider>(VM);
            context.Add(slider);
            context.SaveChanges();
            return RedirectToAction("Index");
        }
        public IActionResult Edit(int id)
        {
            var slider = context.sliders.Find(id);

            if (slider == null) return NotFound();

            var VM = mapper.Map<SliderFormVM>(slider);

            return View(VM);
        }
        [HttpPost]
        [ValidateAntiForgeryToken]
        public IActionResult Edit(SliderFormVM vm)
        {
            var slider = context.sliders.Find(vm.Id);

            if (slider == null) return NotFound();

            // With no new file, the Image validation entry is removed so the edit can keep the
            // current picture. The old file is deleted and the new one uploaded only when every
            // other field is valid.
            if (vm.Image == null)
                ModelState.Remove("Image");
            else if (ModelState.IsValid)
            {
                FileSettings.DeleteFile(slider.ImageName, "Slider");
                vm.ImageName = FileSettings.UploadFile(vm.Image, "Slider");
            }

            if (!ModelState.IsValid)
                return View(vm);

            // Mapping onto the tracked entity, instead of creating a new one, makes SaveChanges
            // update the row that was found.
            mapper.Map(vm, slider);
            context.SaveChanges();

            return RedirectToAction("Index");
        }
        [HttpGet]
        public IActionResult Details(int id)
        {
            var slider = context.sliders.Find(id);
            if (slider == null) return NotFound();

            var VM = mapper.Map<SliderDetailsVM>(slider);

            return View(VM);
        }
        [HttpPost]
        [ValidateAntiForgeryToken]
        public IActionResult DeleteConfirmed(int id)
        {
            var slider = context.sliders.Find(id);

            // An unknown id redirects to the list, while a successful delete answers with a JSON
            // message rather than a page.
            if (slider == null) return RedirectToAction("Index");

            FileSettings.DeleteFile(slider.ImageName, "Slider");

            context.sliders.Remove(slider);
            context.SaveChanges();

            return Ok(new
            {
                message = "Slider deleted",
            });
        }
    }
}
