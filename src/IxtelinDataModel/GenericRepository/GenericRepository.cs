/*
 * Wraps the DbSet of one entity type taken from the context passed in. The read methods return
 * materialized lists or single entities. Insert, Update and DeleteByCondition only stage changes
 * on the shared context, and nothing is written until that context's SaveChanges runs.
 */
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.Linq;

namespace IxtelinDataModel.GenericRepository
{
    public class GenericRepository<TEntity> where TEntity : class
    {
        private DbSet<TEntity> dbSet;

        public GenericRepository(DbContext _context)
        {
            dbSet = _context.Set<TEntity>();
        }

        public IEnumerable<TEntity> GetAll()
        {
            return dbSet.ToList();
        }

        /// <summary>
        /// The filter is a Func, not an Expression, so Where binds to Enumerable.Where. The whole
        /// table is loaded and then filtered in memory, and the same holds for GetFirst and
        /// DeleteByCondition.
        /// </summary>
        public IEnumerable<TEntity> GetMany(Func<TEntity, bool> where)
        {
            return dbSet.Where(where).ToList();
        }

        public TEntity GetFirst(Func<TEntity, bool> predicate)
        {
            return dbSet.FirstOrDefault(predicate);
        }

        public TEntity GetById(object id)
        {
            // Find returns an entity the context already tracks without querying, queries the
            // database otherwise, and returns null when no row has that key.
            return dbSet.Find(id);
        }

        public void Insert(TEntity entity)
        {
            dbSet.Add(entity);
        }

        public void Update(TEntity entity)
        {
            dbSet.Update(entity);
        }

        public void DeleteByCondition(Func<TEntity, bool> where)
        {
            // Matching rows are loaded first, then marked Deleted.
            dbSet.RemoveRange(dbSet.Where(where).ToList());
        }
    }
}
