/*
 * Sets up MVC views, a SQLite database, Identity with roles, and AutoMapper. It then seeds roles
 * and a SuperAdmin account before serving requests. Seeding uses its own scope because the context
 * and the managers are scoped services.
 */
using Medicio.DLL.Data;
using Medicio.PL.Mapping;
using Microsoft.AspNetCore.Identity;
using Microsoft.EntityFrameworkCore;

var builder = WebApplication.CreateBuilder(args);

builder.Services.AddControllersWithViews();
builder.Services.AddDbContext<ApplicationDbContext>(options =>
    options.UseSqlite(builder.Configuration.GetConnectionString("DefaultConnection")));
builder.Services.AddDefaultIdentity<IdentityUser>()
    .AddRoles<IdentityRole>()
    .AddEntityFrameworkStores<ApplicationDbContext>();
builder.Services.AddAutoMapper(typeof(MappingProfile));

var app = builder.Build();

// Without the roles and one SuperAdmin account, no one could reach the dashboard.
using (var scope = app.Services.CreateScope())
{
    // EnsureCreated builds the schema without migrations. It must run before the managers query
    // the role and user tables.
    scope.ServiceProvider.GetRequiredService<ApplicationDbContext>().Database.EnsureCreated();
    var roleManager = scope.ServiceProvider.GetRequiredService<RoleManager<IdentityRole>>();
    foreach (string role in new[] { "Admin", "SuperAdmin" })
        if (!await roleManager.RoleExistsAsync(role))
            await roleManager.CreateAsync(new IdentityRole(role));

    var userManager = scope.ServiceProvider.GetRequiredService<UserManager<IdentityUser>>();
    string email = app.Configuration["SuperAdmin:Email"];
    // Because the account is created only when the configured email is unknown, restarts don't add
    // a second account.
    if (await userManager.FindByEmailAsync(email) == null)
    {
        var user = new IdentityUser { UserName = email, Email = email, EmailConfirmed = true };
        await userManager.CreateAsync(user, app.Configuration["SuperAdmin:Password"]);
        await userManager.AddToRoleAsync(user, "SuperAdmin");
    }
}

// Authentication must come before authorization so that the user is known when access rules are
// checked.
app.UseStaticFiles();
app.UseAuthentication();
app.UseAuthorization();
// The default route opens the Dashboard area's Slider index. The tests show that an anonymous
// request to / is sent to the Identity login page.
app.MapControllerRoute("default", "{area=Dashboard}/{controller=Slider}/{action=Index}/{id?}");
app.MapRazorPages();
app.Run();
