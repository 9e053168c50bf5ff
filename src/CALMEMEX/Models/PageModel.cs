/*
 * Static page entity mapped to the Pages table. Id is the key, but the controllers look pages up
 * by Type, which the URL's id carries. Content is posted from the admin form with request
 * validation off, so it may contain markup.
 */
using System.Data.Entity.ModelConfiguration;

namespace CALMEMEX.Models
{
    public class PageModel
    {
        public int Id { get; set; }
        public string Content { get; set; }
        public int Type { get; set; }
        public string TypeName { get; set; }

    }
    public class PageModelMap : EntityTypeConfiguration<PageModel>
    {
        public PageModelMap()
        {
            HasKey(t => t.Id);
            ToTable("Pages");
            Property(t => t.Id).HasColumnName("Id");
            Property(t => t.Type).HasColumnName("Type");
            Property(t => t.TypeName).HasColumnName("TypeName");
            Property(t => t.Content).HasColumnName("Content");
        }
    }
}
