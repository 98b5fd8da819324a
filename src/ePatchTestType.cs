/*
 * Patch test choices; zero runs no test, while one and two select a test.
 */
namespace EvteTo
{
    public enum ePatchTestType
    {
        PatchTestNone = 0,
        PatchTest = 1,
        PatchReaderTest = 2
    }
}
