/*
 * API status codes: zero means success, 100 to 102 name failures.
 */
namespace Kayac.Lobi.SDK {
    public enum APIStatusCode {
        Success = 0,
        NetworkError = 100,
        ResponseError = 101,
        FatalError  = 102
    }
}
