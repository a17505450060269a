/*
 * Defines the numeric reply codes that the JSON replies carry, and the platform codes that tell
 * which kind of controller handled a request.
 */
namespace Ralvovo.Model
{
    /// <summary>
    /// Through the static import in GlobalUsings, ReturnStatusCode can be named in the web project
    /// without the GlobalVariable prefix.
    /// </summary>
    public class GlobalVariable
    {
        /// <summary>
        /// Reply codes: 100000 success, 100001 system error, 100002 failure, 100003 bad parameters, 100004 not signed in,
        /// 100005 not found, 100006 file missing.
        /// </summary>
        public enum ReturnStatusCode
        {
            /// <summary>
            /// Many names share each value, so any of them casts to the same number; ToString on a
            /// shared value may give any one of its names, so compare the numbers and not the
            /// names.
            /// </summary>
            Success = 100000,
            success = 100000,
            成功 = 100000,
            操作成功 = 100000,
            定义返回成功 = 100000,
            HandledSuccessfully = 100000,
            SUCCESSS_REQ = 100000,
            DataInsertSuccess = 100000,
            DataUpdateSuccess = 100000,
            DataSelectSuccess = 100000,
            SystemError = 100001,
            系统错误 = 100001,
            UnknownError = 100001,
            UnknownException = 100001,
            UNKNOW = 100001,
            UnKnow = 100001,
            Non = 100001,
            ApiError = 100001,
            database_err = 100001,
            数据库错误 = 100001,
            Fail = 100002,
            fail = 100002,
            Failure = 100002,
            Error = 100002,
            error = 100002,
            ExecuteFailed = 100002,
            BusinessHandlingFailed = 100002,
            DataInsertFail = 100002,
            DataUpdateFail = 100002,
            DataRepetition = 100002,
            定义操作失败 = 100002,
            custom = 100002,
            tips = 100002,
            ParamsError = 100003,
            参数错误 = 100003,
            ERROR_PARAMETERS = 100003,
            DataParametersIllegal = 100003,
            is_valid_err = 100003,
            LoginErrorApi = 100004,
            DataNotFound = 100005,
            RecordNotExist = 100005,
            不存在 = 100005,
            FileNotExist = 100006,
            UploadFileNotExist = 100006,
        }
    }

    /// <summary>
    /// Where a request comes from.
    /// </summary>
    public enum Sys_Config_PlatformCode
    {
        /// <summary>
        /// BaseWebController stores the cast int in WorkContext.PlatformCode; ADMIN also makes the
        /// access check use only the admin IP list.
        /// </summary>
        PC = 1,
        ADMIN = 2,
        API = 3
    }
}
