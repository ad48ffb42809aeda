/*
 * Reads and writes solution configuration entries through an indexer keyed by string.
 */
namespace CalnoVia.MINEREX.Model
{
    public interface ISolutionCfgRW
    {
        EnVCSolutionCfg this[string key] { get; set; }
    }
}
