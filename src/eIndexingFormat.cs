/*
 * Indexing format choices; zero means no indexing, and each other value selects one format.
 */
namespace EvteTo
{
    public enum eIndexingFormat
    {
        None = 0,
        SinglePage = 1,
        MultiplePage = 2,
        BatesStamp = 3,
        ImageAddress = 4
    }
}
