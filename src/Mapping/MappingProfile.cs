/*
 * AutoMapper profile. Entities map one way to the list and details models, while the form models
 * map both ways so a form can be filled from an entity and written back.
 */
using AutoMapper;
using Medicio.DAL.Models;
using Medicio.PL.Areas.Dashboard.ViewModels.SliderVIMO;
using Medicio.PL.Areas.Dashboard.ViewModels.TestimonialsVIMO;
namespace Medicio.PL.Mapping
{
    public class MappingProfile : Profile
    {
        public MappingProfile()
        {
            CreateMap<Slider, SliderVM>();
            CreateMap<Slider, SliderDetailsVM>();
            CreateMap<SliderFormVM, Slider>().ReverseMap();
            CreateMap<Testimonials, TestimonialsVM>();
            CreateMap<Testimonials, TestimonialsDetailsVM>();
            CreateMap<TestimonialsFormVM, Testimonials>().ReverseMap();
        }
    }
}
