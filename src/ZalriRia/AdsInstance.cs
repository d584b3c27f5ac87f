/*
 * Ad state holder; the states start at 1, so a default value of 0 matches none of them.
 */
namespace ZalriRia {
    public interface AdsInstance {
        AdsState AdsState { get; set; }
    }

    public enum AdsState {
        Loading = 1,
        Loaded = 2,
        Cached = 3,
    }
}
