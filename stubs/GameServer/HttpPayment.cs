// Stand-in for the game's HTTP payment and activation calls: a payment is never made (unpaid), an activation
// code is always refused. (Routes added in other files with the same path replace these.)
namespace GameServer
{
    public static partial class HttpServer
    {
        static void AddPaymentRoutes()
        {
            Map("/app/pay", payUnpaid);
            Map("/app/iosPayConfirm", payUnpaid);
            Map("/app/activation", activationRefused);
        }

        static HttpReply payUnpaid(HttpRequest req)
        {
            Log("payment of " + req.Arg("amount") + " for product " + req.Arg("product") + " : unpaid");
            return HttpReply.Json(new { code = 1, msg = "未支付" });
        }

        static HttpReply activationRefused(HttpRequest req)
        {
            Log("activation code " + req.Arg("code") + " : refused");
            return HttpReply.Json(new { code = 1, msg = "激活码无效", state = 10 });
        }
    }
}
