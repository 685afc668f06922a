/*
 * Applies the sign-in reply: it marks today as signed, advances the count, queues the reward item
 * for display, stores the count in PlayerPrefs and refreshes the sign button.
 */
using UnityEngine;

using ProtocolBuffer;
using ProtoSignIn;

namespace ExecuteFunc
{
    class SignInHandler
    {
        public SignInHandler()
        {

        }

        public static void STC_SignIn(byte[] buffer)
        {
            STC_SignIn mess = new STC_SignIn();
            Serializer.Deserialize(mess, buffer);

            GameMain.m_RoleData.BinaryData.SigninActivity = 1;

            // The slot is marked before the count rises, so the count is the zero-based index of
            // today's slot. A count of 3 marks arr_signs[3] and then becomes 4.
            if (SignCanvas.Instance != null)
                SignCanvas.Instance.SignsScript.arr_signs[GameMain.m_RoleData.BinaryData.SigninCount].HasSigned();

            GameMain.m_RoleData.BinaryData.SigninCount++;

            Commons.GetItem item = new Commons.GetItem();
            item.id = mess.id;
            item.count = mess.count;


            // After the increment, a count of 4 or 18 sets the guide flag, but only past guide
            // step 210 and while the canvas exists.
            if (GameMain.m_RoleData.BinaryData.SigninCount == 4  || GameMain.m_RoleData.BinaryData.SigninCount == 18)
            {
                if (Commons.Instance.byGuideStep >= 210 && SignCanvas.Instance != null)
                    SignCanvas.Instance.bCreateGuild = true;
            }


            Commons.Instance.List_GetItem.Add(item);
            Commons.Instance.CreateGetItemEffect();

            PlayerPrefs.SetInt("SignCount", GameMain.m_RoleData.BinaryData.SigninCount);

            MainBtnsCtr.Instance.SignBtnScript.SetSign();
        }
    }
}
