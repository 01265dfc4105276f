/*
 * Holds one movie's details, a personal rating and a seen flag as auto-properties.
 */
namespace MoviesWcf
{
    public partial class Movie
    {
        public string MovieID { get; set; }
        public string Title { get; set; }
        public string Director { get; set; }
        public string Year { get; set; }
        public string Actors { get; set; }
        public string ImdbRate { get; set; }
        public string PosterUrl { get; set; }
        public string MyRate { get; set; }
        /// <summary>
        /// The only non-string field; false until set.
        /// </summary>
        public bool MovieSeen { get; set; }
    }
}
