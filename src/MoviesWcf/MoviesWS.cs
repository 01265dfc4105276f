/*
 * Provides a JSON web service over a movie list stored through the Entity Framework context. The
 * read operations filter the Movies set by the seen flag or by ID. SearchMovie looks a title up on
 * the OMDb API and returns the stored row when its IMDb ID is already present, or otherwise an
 * unsaved Movie. AddMovie saves what SearchMovie returns, RateMovie marks a stored movie as seen
 * with a personal rate, and DeleteMovie removes one, each reporting success as a boolean. The
 * interface maps each operation to an HTTP verb and a URI template.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Net;
using System.ServiceModel;
using System.ServiceModel.Web;
using System.Text;
using Newtonsoft.Json;

namespace MoviesWcf
{
    public class MoviesWS : IMoviesWS
    {
        /// <summary>
        /// One context per service object, shared by every operation, so entities loaded by one
        /// call stay tracked for later calls on the same object.
        /// </summary>
        MoviesDBEntities de = new MoviesDBEntities();

        /// <summary>
        /// Movies still to see are those whose MovieSeen flag is false.
        /// </summary>
        public List<Movie> GetMoviesToSee()
        {
            return de.Movies.Where(m => m.MovieSeen == false).ToList();
        }

        public List<Movie> GetSeenMovies()
        {
            return de.Movies.Where(m => m.MovieSeen == true).ToList();
        }

        public Movie SearchMovie(string movieName)
        {
            StringBuilder sbUrl = new StringBuilder();
            sbUrl.Append("http://www.omdbapi.com/");
            sbUrl.Append("?t=");
            // The title is URL-escaped and a null title becomes empty; for example, "Star Wars"
            // gives ?t=Star%20Wars.
            sbUrl.Append(Uri.EscapeDataString(movieName ?? string.Empty));
            WebRequest requestFilme = WebRequest.Create(sbUrl.ToString());

            using (WebResponse responseFilme = requestFilme.GetResponse())
            {
                string conteudo;
                using (StreamReader readerFilme = new StreamReader(responseFilme.GetResponseStream()))
                {
                    conteudo = readerFilme.ReadToEnd();
                }

                var estruturaFilmeApi = JsonConvert.DeserializeObject<JsonMovie>(conteudo);
                // A movie already stored under the same IMDb ID is returned as is, keeping its
                // seen flag and personal rate.
                var dbMovie = de.Movies.Where(mov => mov.MovieID == estruturaFilmeApi.imdbID).FirstOrDefault();
                if (dbMovie != null)
                    return dbMovie;

                // Otherwise the API fields are copied into a new, unsaved Movie marked as not
                // seen; nothing is written to the database here.
                return new Movie
                {
                    MovieID = estruturaFilmeApi.imdbID,
                    Title = estruturaFilmeApi.Title,
                    Director = estruturaFilmeApi.Director,
                    Year = estruturaFilmeApi.Year,
                    Actors = estruturaFilmeApi.Actors,
                    ImdbRate = estruturaFilmeApi.imdbRating,
                    PosterUrl = estruturaFilmeApi.Poster,
                    MovieSeen = false
                };
            }
        }

        public Movie GetMovie(string movieId)
        {
            return de.Movies.Where(m => m.MovieID == movieId).FirstOrDefault();
        }

        public bool AddMovie(string movieName)
        {
            try
            {
                // The movie is saved exactly as SearchMovie built it, so its key is the IMDb ID
                // from the API response.
                Movie movie = SearchMovie(movieName);

                de.Movies.Add(movie);
                de.SaveChanges();
                return true;
            }
            catch (Exception ex)
            {
                // Any exception, whether from the web request, the JSON parsing or the save, is
                // turned into false.
                return false;
            }
        }

        public bool RateMovie(string movieId, string myRate)
        {
            try
            {
                // If no row has this ID, movie is null and the next line throws, which the catch
                // reports as false.
                Movie movie = de.Movies.Where(m => m.MovieID == movieId).FirstOrDefault();
                movie.MyRate = myRate;
                // Rating a movie also moves it from the to-see list to the seen list.
                movie.MovieSeen = true;
                de.SaveChanges();
                return true;
            }
            catch (Exception ex)
            {
                return false;
            }
        }

        public bool DeleteMovie(string movieId)
        {
            try
            {
                // A missing ID or a failed save ends in the catch and returns false.
                Movie movie = de.Movies.Where(m => m.MovieID == movieId).FirstOrDefault();
                de.Movies.Remove(movie);
                de.SaveChanges();
                return true;
            }
            catch (Exception ex)
            {
                return false;
            }
        }
    }

    /// <summary>
    /// Every operation answers in JSON; reads use GET, AddMovie and RateMovie use POST, and
    /// DeleteMovie uses DELETE.
    /// </summary>
    [ServiceContract]
    public interface IMoviesWS
    {
        [OperationContract]
        [WebGet(UriTemplate = "Movies", ResponseFormat = WebMessageFormat.Json)]
        [Description("Devolve uma lista de filmes a ver.")]
        List<Movie> GetMoviesToSee();

        [Description("Devolve a lista de filmes já vistos.")]
        [WebGet(UriTemplate = "Movies/Seen", ResponseFormat = WebMessageFormat.Json)]
        [OperationContract]
        List<Movie> GetSeenMovies();

        /// <summary>
        /// The name fills a single path segment, so the two-segment Movie/Details/{movieId} route
        /// is matched separately.
        /// </summary>
        [WebGet(UriTemplate = "Movie/{movieName}", ResponseFormat = WebMessageFormat.Json)]
        [Description("Procura a informação de um filme através de um API externo (omdbapi.com).")]
        [OperationContract]
        Movie SearchMovie(string movieName);

        [Description("Devolve a informação de um determinado filme.")]
        [WebGet(UriTemplate = "Movie/Details/{movieId}", ResponseFormat = WebMessageFormat.Json)]
        [OperationContract]
        Movie GetMovie(string movieId);

        [Description("Adiciona um novo filme à lista de filmes a ver.")]
        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "AddMovie/{movieName}", ResponseFormat = WebMessageFormat.Json)]
        bool AddMovie(string movieName);

        /// <summary>
        /// The ID and rate come from the query string; for example, RateMovie/?id=tt123&amp;r=8
        /// passes movieId tt123 and myRate 8.
        /// </summary>
        [Description("Marca um filme como visto e regista a avaliação pessoal desse filme.")]
        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "RateMovie/?id={movieId}&r={myRate}", ResponseFormat = WebMessageFormat.Json)]
        bool RateMovie(string movieId, string myRate);

        [WebInvoke(Method = "DELETE", UriTemplate = "DeleteMovie/{movieId}", ResponseFormat = WebMessageFormat.Json)]
        [Description("Remove um determinado filme.")]
        [OperationContract]
        bool DeleteMovie(string movieId);
    }
}
