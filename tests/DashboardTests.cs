/*
 * Integration tests that boot the real app through WebApplicationFactory. They drive the Slider
 * and Testimonials controllers directly through one shared set of theories. Helpers build a
 * controller or a form, with or without a one-byte upload, and read back stored rows and files;
 * Created chains them to store one row. Every read opens a fresh scope, so it sees only what was
 * saved to the database.
 */
using System.Text.Json;
using AutoMapper;
using Medicio.DLL.Data;
using Medicio.PL.Areas.Dashboard.Controllers;
using Medicio.PL.Areas.Dashboard.ViewModels.SliderVIMO;
using Medicio.PL.Areas.Dashboard.ViewModels.TestimonialsVIMO;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Testing;
using Microsoft.Extensions.DependencyInjection;
using Xunit;
namespace Medicio.Tests
{
    public class DashboardTests : WebApplicationFactory<Program>
    {
        public static TheoryData<string> Kinds => new() { "Slider", "Testimonials" };

        /// <summary>
        /// xUnit makes a new class instance per test, so each test gets its own empty database
        /// file, and Assert.Empty on rows can hold.
        /// </summary>
        protected override void ConfigureWebHost(IWebHostBuilder builder) =>
            builder.UseSetting("ConnectionStrings:DefaultConnection", $"Data Source={Guid.NewGuid()}.db");

        /// <summary>
        /// Each call opens a new scope, so controllers and readers get separate contexts. Rows are
        /// then read from the database rather than from a tracked instance.
        /// </summary>
        private ApplicationDbContext Context() => Services.CreateScope().ServiceProvider.GetRequiredService<ApplicationDbContext>();

        // Both controllers run through one test body; dynamic dispatch picks each one's form type.
        private dynamic Controller(string kind)
        {
            var mapper = Services.GetRequiredService<IMapper>();
            return kind == "Slider" ? new SliderController(Context(), mapper) : new TestimonialsController(Context(), mapper);
        }
        private static dynamic Form(string kind, bool withImage, int id = 0, string imageName = null)
        {
            // A one-byte file named a.png, so stored names are expected to end in .png.
            IFormFile image = withImage ? new FormFile(new MemoryStream(new byte[] { 1 }), 0, 1, "Image", "a.png") : null;
            return kind == "Slider"
                ? new SliderFormVM { Id = id, Description = "D", ImageName = imageName, Image = image }
                : new TestimonialsFormVM { Id = id, Description = "D", ImageName = imageName, Image = image };
        }
        private List<dynamic> Rows(string kind) => kind == "Slider" ? Context().sliders.ToList<dynamic>() : Context().testimonials.ToList<dynamic>();
        /// <summary>
        /// Looks in the folder named after the kind, under the same relative wwwroot/Files root as
        /// FileSettings.
        /// </summary>
        private static bool Stored(string kind, string name) => File.Exists(Path.Combine("wwwroot", "Files", kind, name));
        private dynamic Created(string kind)
        {
            Controller(kind).Create(Form(kind, true));
            return Rows(kind).Last();
        }

        [Fact]
        public async Task Anonymous_visitor_is_sent_to_sign_in()
        {
            // Redirects are turned off so the Location header of the first response can be
            // checked.
            var response = await CreateClient(new() { AllowAutoRedirect = false }).GetAsync("/");
            Assert.Contains("/Identity/Account/Login", response.Headers.Location.ToString());
        }

        [Theory, MemberData(nameof(Kinds))]
        public void Index_lists_stored_rows(string kind)
        {
            Created(kind);
            var model = (IEnumerable<dynamic>)((ViewResult)Controller(kind).Index()).Model;
            Assert.Equal(Rows(kind).Select(row => (string)row.ImageName), model.Select(vm => (string)vm.ImageName));
        }

        [Theory, MemberData(nameof(Kinds))]
        public void Create_stores_row_and_file_only_for_a_valid_form(string kind)
        {
            var controller = Controller(kind);
            var form = Form(kind, true);
            // Any model error, even with a valid image attached, must return the view without
            // uploading anything or saving a row.
            controller.ModelState.AddModelError("Image", "Required");
            Assert.IsType<ViewResult>(controller.Create(form));
            Assert.Null(form.ImageName);
            Assert.Empty(Rows(kind));

            string name = Created(kind).ImageName;
            Assert.EndsWith(".png", name);
            Assert.True(Stored(kind, name));
        }

        [Theory, MemberData(nameof(Kinds))]
        public void Edit_keeps_or_replaces_the_image(string kind)
        {
            var row = Created(kind);
            string oldName = row.ImageName;
            var controller = Controller(kind);
            // An error on Image alone, with no new file posted, must still save the edit and keep
            // the old file.
            controller.ModelState.AddModelError("Image", "Required");
            Assert.IsType<RedirectToActionResult>(controller.Edit(Form(kind, false, (int)row.Id, oldName)));
            Assert.Equal(oldName, (string)Rows(kind).Last().ImageName);
            Assert.True(Stored(kind, oldName));

            controller = Controller(kind);
            // Any other error returns the view and leaves both the stored file and the form's
            // image name unchanged.
            controller.ModelState.AddModelError("Description", "Invalid");
            var form = Form(kind, true, (int)row.Id, oldName);
            Assert.IsType<ViewResult>(controller.Edit(form));
            Assert.Equal(oldName, (string)form.ImageName);
            Assert.True(Stored(kind, oldName));

            // A valid edit with a new file stores it under a new name and deletes the old file.
            Controller(kind).Edit(Form(kind, true, (int)row.Id, oldName));
            string newName = Rows(kind).Last().ImageName;
            Assert.NotEqual(oldName, newName);
            Assert.False(Stored(kind, oldName));
            Assert.True(Stored(kind, newName));
        }

        [Theory, MemberData(nameof(Kinds))]
        public void Details_shows_a_row_or_answers_not_found(string kind)
        {
            var row = Created(kind);
            dynamic model = ((ViewResult)Controller(kind).Details((int)row.Id)).Model;
            Assert.Equal("D", (string)model.Description);
            // The database never assigns id 0, so Details must answer NotFound.
            Assert.IsType<NotFoundResult>(Controller(kind).Details(0));
        }

        [Theory, MemberData(nameof(Kinds))]
        public void Delete_removes_row_and_file(string kind)
        {
            var row = Created(kind);
            var result = (OkObjectResult)Controller(kind).DeleteConfirmed((int)row.Id);
            // For Slider, the anonymous result must serialize exactly to {"message":"Slider
            // deleted"}.
            Assert.Equal($"{{\"message\":\"{kind} deleted\"}}", JsonSerializer.Serialize(result.Value));
            Assert.Empty(Rows(kind));
            Assert.False(Stored(kind, row.ImageName));
            // Deleting an id that is already gone redirects instead of failing.
            Assert.IsType<RedirectToActionResult>(Controller(kind).DeleteConfirmed((int)row.Id));
        }
    }
}
