/*
 * Implements IRepository over the DbSet of the injected context; it never saves, so removals and
 * edits land only when that same context saves.
 */
using Microsoft.EntityFrameworkCore;

namespace Sellerix.ErrorDashboard.DAL.Repository.Base;

public class Repository<T> : IRepository<T> where T : class
{
    private readonly DbSet<T> _set;

    public Repository(DbContext context)
    {
        _set = context.Set<T>();
    }

    public IQueryable<T> Query() => _set;

    public IQueryable<T> GetAsNoTracking() => _set.AsNoTracking();

    public Task<int> CountAsync(CancellationToken cancellationToken) => _set.CountAsync(cancellationToken);

    /// <summary>
    /// The untracked path queries the Guid property Id through EF.Property and returns a detached
    /// copy. The tracked path uses DbSet.FindAsync, which answers from entities the context already
    /// tracks before it queries, and it tracks whatever it loads. Either path gives null when no
    /// row matches.
    /// </summary>
    public async Task<T?> FindAsync(Guid id, bool asNoTracking, CancellationToken cancellationToken)
    {
        return asNoTracking
            ? await GetAsNoTracking().FirstOrDefaultAsync(x => EF.Property<Guid>(x, "Id") == id, cancellationToken)
            : await _set.FindAsync([id], cancellationToken);
    }

    public void Remove(IEnumerable<T> entities) => _set.RemoveRange(entities);
}
