using System.Collections.Generic;
using System.Threading.Tasks;

namespace obdebex
{
    /// <summary>
    /// Device-side contract for SMS, calls, contact names and on-screen alerts.
    /// </summary>
    public interface IPhone
    {
        Task SendSMS(string phoneNumber, string message);

        Task Call(string phoneNumber);

        Task<List<string>>GetContactName();
        void LongAlert(string message);

        void ShortAlert(string message);


    }
}
