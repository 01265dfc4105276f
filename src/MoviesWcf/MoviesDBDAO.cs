/*
 * Entity Framework context for the movie database, built from the MoviesDBEntities configuration
 * entry and exposing the stored movies as one Movies set.
 */
namespace MoviesWcf
{
    using System.Data.Entity;
    using System.Data.Entity.Infrastructure;
    
    public class MoviesDBEntities : DbContext
    {
        public MoviesDBEntities()
            : base("name=MoviesDBEntities")
        {
        }
    
        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            throw new UnintentionalCodeFirstException();
        }
    
        public DbSet<Movie> Movies { get; set; }
    }
}
