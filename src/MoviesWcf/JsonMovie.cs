/*
 * Carries one movie's identifier, title, director, year, actors, rating and poster, all as strings
 * with no checks.
 */
namespace MoviesWcf
{
    public class JsonMovie
    {
        public string imdbID { get; set; }
        public string Title { get; set; }
        public string Director { get; set; }
        public string Year { get; set; }
        public string Actors { get; set; }
        public string imdbRating { get; set; }
        public string Poster { get; set; }
    }
}
