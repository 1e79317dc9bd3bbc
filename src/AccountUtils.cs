/*
 * Static checks on account input: a length cap and an address-like pattern for user IDs, and a
 * length range for passwords; each reads its argument directly, so null input throws.
 */
using System;
using System.Text.RegularExpressions;

namespace VncGuiApp
{
    static class AccountUtils
    {
        private const Int32 MAX_USER_ID_LENGTH = 32;   // [Byte]

        const int MIN_PASSWORD_LENGTH = 8;    // [Byte]
        const int MAX_PASSWORD_LENGTH = 31;   // [Byte]

        /// <summary>
        /// True only above 32 characters, so a 32-character ID still passes.
        /// </summary>
        public static bool isTooLongUserId(string userId)
        {
            // ( [Byte]) < MAX_USER_ID_LENGTH
            return (MAX_USER_ID_LENGTH < userId.Length);
        }

        public static bool isIllformedUserId(string userId)
        {
            // [a-zA-Z0-9]+@([a-zA-Z0-9\-]+[.]) + [a-zA-Z0-9\-]+     
            return !(Regex.IsMatch(userId, "^[0-9A-Za-z]+@([0-9A-Za-z\\-]+\\.)+[0-9A-Za-z\\-]+$"));
        }

        /// <summary>
        /// UpLaneパスワードの有効性を評価する。
        /// 文字列長が8文字以上31文字以下であることを確認する。
        /// </summary>
        /// <param name="password"></param>
        /// <returns></returns>
        public static bool IsValidPasword(string password)
        {
            // Both bounds are inclusive: lengths 8 and 31 pass, 7 and 32 fail.
            if ((MIN_PASSWORD_LENGTH <= password.Length) && (password.Length <= MAX_PASSWORD_LENGTH))
            {
                // 8 <= string <= 31
                return true;
            }

            return false;
        }
    }
}
