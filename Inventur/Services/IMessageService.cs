/*
 * Platform dialogs: an awaitable one-button message and a yes/no prompt that returns a bool
 * answer.
 */
using System.Threading.Tasks;

namespace Inventur.Services
{
    public interface IMessageService
    {
        Task ShowAsync(string title, string message, string buttonText);
        Task<bool> ShowYesNo(string title, string message, string buttonTextYes, string buttonTextNo);
    }
}
