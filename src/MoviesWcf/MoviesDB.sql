CREATE TABLE Movie (
    MovieID nvarchar NOT NULL PRIMARY KEY,
    Title nvarchar,
    Director nvarchar,
    Year nvarchar,
    Actors nvarchar,
    ImdbRate nvarchar,
    PosterUrl nvarchar,
    MyRate nvarchar,
    MovieSeen bit NOT NULL
);
