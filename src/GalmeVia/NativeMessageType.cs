/*
 * Numbers the kinds of messages exchanged with native platform code.
 */
using UnityEngine;
using LuaInterface;
using Framework;


namespace GalmeVia
{
    public enum NativeMessageType
    {
        /// <summary>
        /// Values are explicit and leave gaps, with groups starting at 1, 20 and 30.
        /// </summary>
        IOSyapComplete=1,
        TakePhoto = 2,
        yapViewLoadSuccess = 20,
        yapViewClose = 21,
        yapViewCallyap = 22,
        WXLoginSuccess = 30,
        WXyapSuccess = 31,
        WXSendMsgComplete = 32,
        WXSubscribeSuccess = 33,
    }
}
