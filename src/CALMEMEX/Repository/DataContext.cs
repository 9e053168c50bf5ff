/*
 * Entity Framework context over the Pages and News tables, using the DataContext connection
 * string. The static constructor turns off database initialization, so EF never creates or alters
 * the schema. Lazy loading is off, and the mappings come from the two Map classes.
 */
using CALMEMEX.Models;
using System.Data.Entity;

namespace CALMEMEX.Repository
{
    public class DataContext : DbContext
    {
        static DataContext()
        {
            Database.SetInitializer<DataContext>(null);
        }
        public DataContext()
            : base("Name=DataContext")
        {
            Configuration.LazyLoadingEnabled = false;
        }
        public DbSet<PageModel> PageModels { get; set; }

        public DbSet<NewModel> NewModels { get; set; }

        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            modelBuilder.Configurations.Add(new PageModelMap());
            modelBuilder.Configurations.Add(new NewModelMap());

        }
    }
}
