/*
 * Entity Framework context that adds slider and testimonial tables to the Identity user and role
 * tables, configured by options from Program.
 */
using Medicio.DAL.Models;
using Microsoft.AspNetCore.Identity.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore;
namespace Medicio.DLL.Data
{
    public class ApplicationDbContext : IdentityDbContext
    {
        public ApplicationDbContext(DbContextOptions<ApplicationDbContext> options) : base(options)
        {
        }
        public DbSet<Slider> sliders { get; set; }
        public DbSet<Testimonials> testimonials { get; set; }
    }
}
