/// <summary>
/// Numeric codes: the six error entries run from 1 to 6, RERTART is 0, and the SHOW codes are 100
/// and 101.
/// </summary>
enum ErrorCode
{
    RECEIVE_DATA_ERROR = 1,
    TIMEOUT,
    NET_DISC,
    SOCKET_CLOSE,
    HEART_TIMEOUT,
    NET_DISC_TRY_FAIL,
    RERTART = 0,
    SHOW_OK = 100,
    SHOW_POP = 101,
}
