using System.Collections.Generic;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Views;

namespace WLCP.Tests.Common.Fakes
{
    /// <summary>
    /// Stands in for WlcpAndroidNavigationService: records each page opened and its parameter.
    /// </summary>
    public class FakeNavigationService : INavigationService
    {
        private TaskCompletionSource<string> _next = new TaskCompletionSource<string>(TaskCreationOptions.RunContinuationsAsynchronously);

        public List<(string Page, object Parameter)> Pages { get; } = new List<(string, object)>();

        public string CurrentPageKey { get; private set; } = "Splash";

        public int BackCount { get; private set; }

        /// <summary>
        /// Completes with the key of the next page opened.
        /// </summary>
        public Task<string> NextPage => _next.Task;

        public void GoBack() => BackCount++;

        public void NavigateTo(string pageKey) => NavigateTo(pageKey, null);

        public void NavigateTo(string pageKey, object parameter)
        {
            Pages.Add((pageKey, parameter));
            CurrentPageKey = pageKey;
            var done = _next;
            _next = new TaskCompletionSource<string>(TaskCreationOptions.RunContinuationsAsynchronously);
            done.SetResult(pageKey);
        }
    }
}
