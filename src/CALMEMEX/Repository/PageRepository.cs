using CALMEMEX.Models;
using System;
using System.Data;
using System.Linq;
using System.Linq.Expressions;
using System.Data.Entity;

namespace CALMEMEX.Repository
{
    /// <summary>
    /// Repository over the Pages set that holds its own DataContext for its whole lifetime and
    /// disposes it in Dispose. InsertOrUpdate and Delete only stage changes, and nothing reaches
    /// the database until Save. The IQueryable from All is deferred and has to be enumerated while
    /// the repository is still open.
    /// </summary>
    public class PageRepository : IDisposable
    {
        DataContext context = new DataContext();
        public IQueryable<PageModel> All
        {
            get
            {
                return context.PageModels;
            }
        }
        public IQueryable<PageModel> AllIncluding(
                              params Expression<Func<PageModel, object>>[] includeProperties)
        {
            IQueryable<PageModel> query = context.PageModels;
            foreach (var includeProperty in includeProperties)
            {
                query = query.Include(includeProperty);
            }
            return query;
        }
        public PageModel Find(int id)
        {
            return context.PageModels.Find(id);
        }
        public void InsertOrUpdate(PageModel pageModel)
        {
            // A zero Id is inserted and gets its key from the database. A non-zero Id is attached
            // as Modified, so Save overwrites all mapped columns from this object.
            if (pageModel.Id == 0)
            {
                context.PageModels.Add(pageModel);
            }
            else
            {
                context.Entry(pageModel).State = EntityState.Modified;
            }
        }
        public void Delete(int id)
        {
            // A missing id leaves the context unchanged, so a later Save writes nothing for it.
            var pageModel = context.PageModels.Find(id);
            if (pageModel != null)
                context.PageModels.Remove(pageModel);
        }
        public void Save()
        {
            context.SaveChanges();
        }

        public void Dispose()
        {
            context.Dispose();
        }
    }
}
