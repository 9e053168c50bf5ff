/*
 * Repository over the News set that owns one DataContext, created with the instance and disposed
 * with it. Changes from InsertOrUpdate and Delete stay pending until Save calls SaveChanges. All
 * and AllIncluding return unexecuted queries, which must run before Dispose.
 */
using CALMEMEX.Models;
using System;
using System.Data;
using System.Linq;
using System.Linq.Expressions;
using System.Data.Entity;

namespace CALMEMEX.Repository
{
    public class NewRepository : IDisposable
    {
        DataContext context = new DataContext();
        public IQueryable<NewModel> All
        {
            get
            {
                return context.NewModels;
            }
        }
        public IQueryable<NewModel> AllIncluding(
                              params Expression<Func<NewModel, object>>[] includeProperties)
        {
            IQueryable<NewModel> query = context.NewModels;
            foreach (var includeProperty in includeProperties)
            {
                query = query.Include(includeProperty);
            }
            return query;
        }
        public NewModel Find(int id)
        {
            return context.NewModels.Find(id);
        }
        public void InsertOrUpdate(NewModel newModel)
        {
            // An Id of 0 means new, so Add lets the database assign the key. Any other Id attaches
            // the object as Modified, and every column is then written from it on Save.
            if (newModel.Id == 0)
            {
                context.NewModels.Add(newModel);
            }
            else
            {
                context.Entry(newModel).State = EntityState.Modified;
            }
        }
        public void Delete(int id)
        {
            // Find loads the row first, running a query unless the context already tracks it. An
            // id with no row is silently ignored.
            var newModel = context.NewModels.Find(id);
            if (newModel != null)
                context.NewModels.Remove(newModel);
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
