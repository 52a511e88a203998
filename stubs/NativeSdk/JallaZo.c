/* Stand-in for the desktop sign-in/pay SDK library that WindowsInterface imports ("JallaZo"): plain, no account.
 * It answers through the callback set by SetCallBack with JSON {"cmd","oprVal","oprInfo"} as the SDK does: no one
 * signs in through it (sdkLogin/sdkGetToken answer oprVal false) and a payment is never made (always unpaid). */
#include <math.h>
#include <stdio.h>
#include <string.h>

typedef void (*CallBack)(const char *msg);
static CallBack callback;
static int inited;

static void answer(const char *cmd, const char *info)
{
    char msg[512];
    if (!callback) return;
    snprintf(msg, sizeof msg, "{\"cmd\":\"%s\",\"oprVal\":false,\"oprInfo\":\"%s\"}", cmd, info);
    callback(msg);
}

float GetDistance(float x1, float y1, float x2, float y2) { return sqrtf((x2 - x1) * (x2 - x1) + (y2 - y1) * (y2 - y1)); }
void SetCallBack(CallBack cb) { callback = cb; }
void InitSDK(void) { inited = 1; }
void unInitSDK(void) { inited = 0; }
void showLogon(float left, float top, float right, float bottom) { answer("sdkLogin", "no account"); }
void GettokenAsync(void) { answer("sdkGetToken", "not signed in"); }
void GamePayEx(const char *serverId, const char *authYId, const char *userId, const char *expandInfo) { answer("sdkPay", "unpaid"); }
void callSDKFunction(const char *msg) { answer("sdkFunction", inited ? "unsupported" : "not initialised"); }
void openProtocol(void) { }
void openPrivacy(void) { }
