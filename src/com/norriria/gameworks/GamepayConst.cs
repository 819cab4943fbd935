/*
 * Collects the payment constants: integer request types, the string result codes matched against
 * purchase replies, an unknown placeholder, and the request-state and pay-method names.
 */
using UnityEngine;

namespace com.norriria.gameworks
{
    public class GamepayConst
    {

        //-- 支付请求方式
        public const int REQUEST_TYPE_ALIPAY = 0;
        public const int REQUEST_TYPE_WXPAY = 1;

        /** 支付宝支付结果状态码 */
        public const string RESULT_CODE_SUCCESS = "9000";//--支付成功
        public const string RESULT_CODE_PAYING = "8000";//--等待应答
        public const string RESULT_CODE_FAIL = "4000";//--订单支付失败
        public const string RESULT_CODE_CANCEL = "6001";//--用户中途取消
        public const string RESULT_CODE_NETWORK_ERR = "6002";//--网络连接出错
        public const string RESULT_CODE_UNKNOWN = "6004";//--支付结果未知
        public const string RESULT_CODE_ALLUNKNOWN = "0000"; //--状态未知

        public const string UNKNOWN = "unknown";//--无配置

        public const string REQUEST_STATE_PURCHASE = "dopurchase";
        public const string REQUEST_STATE_RESTORE = "restorepurchase";

        public const string REQUEST_PAYMETHOD_ALIPAY = "alipay";
        public const string REQUEST_PAYMETHOD_WXPAY = "wxpay";
    }
}
