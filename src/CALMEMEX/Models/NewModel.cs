/*
 * News item entity and its Entity Framework mapping to the News table, keyed by Id. The
 * repositories treat an Id of 0 as an item that has not been saved yet. The map names every column
 * explicitly, and each column name equals its property name.
 */
using System;
using System.Data.Entity.ModelConfiguration;

namespace CALMEMEX.Models
{
    public class NewModel
    {
        public int Id { get; set; }
        public string Title { get; set; }
        public string SortContent { get; set; }
        public string Content { get; set; }
        public DateTime DateCreate { get; set; }
    }
    public class NewModelMap : EntityTypeConfiguration<NewModel>
    {
        public NewModelMap()
        {
            HasKey(t => t.Id);
            ToTable("News");
            Property(t => t.Id).HasColumnName("Id");
            Property(t => t.Title).HasColumnName("Title");
            Property(t => t.Content).HasColumnName("Content");
            Property(t => t.SortContent).HasColumnName("SortContent");
            Property(t => t.DateCreate).HasColumnName("DateCreate");
        }
    }
}
