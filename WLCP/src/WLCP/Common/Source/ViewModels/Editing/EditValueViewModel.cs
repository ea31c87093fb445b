using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using WLCP.Common.Resources;
using WLCP.Common.Source.Helpers.Views;
using WLCP.Common.Source.Helpers.Views.Editing;
using WLCP.Core.Logger;

namespace WLCP.Common.Source.ViewModels.Editing
{
    /// <summary>
    /// Editor of one value on the drive: loads it, holds the edited value, and writes it when it
    /// is changed and valid.
    /// </summary>
    public abstract class EditValueViewModel<T> : ViewModelBase
    {
        private readonly EditableParameter<T> _parameter;
        private readonly IWlcpDialogService _dialogService;
        private readonly ILogger _logger;
        private CancellationTokenSource _loading = new CancellationTokenSource();
        private bool _isLoaded;
        private bool _isThinking;
        private T _loaded;
        private T _edited;

        protected EditValueViewModel(EditableParameter<T> parameter, IWlcpDialogService dialogService, ILogger logger)
        {
            _parameter = parameter;
            _dialogService = dialogService;
            _logger = logger;
            WriteCommand = new RelayCommand(Write, CanWrite);
        }

        public bool IsThinking
        {
            get => _isThinking;
            private set
            {
                if (Set(ref _isThinking, value))
                {
                    WriteCommand.RaiseCanExecuteChanged();
                }
            }
        }

        /// <summary>
        /// True when the edited value fits the parameter's limits and type.
        /// </summary>
        public bool IsValueValid => _parameter.IsValid(_edited);

        /// <summary>
        /// Writes the edited value; runs only for a changed, valid value of an editable parameter.
        /// </summary>
        protected RelayCommand WriteCommand { get; }

        protected T Edited => _edited;

        public async Task LoadCurrentValueAsync()
        {
            _loading.Cancel();
            _loading = new CancellationTokenSource();
            var token = _loading.Token;
            IsThinking = true;
            try
            {
                var value = await _parameter.ReadAsync(token);
                token.ThrowIfCancellationRequested();
                _loaded = value;
                _isLoaded = true;
                OnLoaded();
                Edit(value);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                IsThinking = false;
            }
        }

        public Task HaltLoadCurrentValueAsync()
        {
            _loading.Cancel();
            return Task.CompletedTask;
        }

        /// <summary>
        /// Writes the edited value when it differs from the drive's. True when the drive holds the
        /// edited value afterwards; false when it is not valid or the drive refuses it.
        /// </summary>
        public async Task<bool> WriteAsync()
        {
            if (_isLoaded && EqualityComparer<T>.Default.Equals(_edited, _loaded))
            {
                return true;
            }

            var value = _edited;
            IsThinking = true;
            try
            {
                if (!await _parameter.WriteAsync(value))
                {
                    return false;
                }

                _loaded = value;
                return true;
            }
            finally
            {
                IsThinking = false;
            }
        }

        /// <summary>
        /// Sets the edited value; OnEdited raises the properties that show it.
        /// </summary>
        protected void Edit(T value)
        {
            _edited = value;
            OnEdited();
            WriteCommand.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// Called after a load, before the loaded value is set.
        /// </summary>
        protected virtual void OnLoaded()
        {
        }

        protected abstract void OnEdited();

        private bool CanWrite()
        {
            return !IsThinking && _isLoaded && _parameter.IsEditable
                && !EqualityComparer<T>.Default.Equals(_edited, _loaded) && _parameter.IsValid(_edited);
        }

        private async void Write()
        {
            try
            {
                if (await WriteAsync())
                {
                    return;
                }
            }
            catch (Exception e)
            {
                _logger?.Error("Writing " + _parameter.Parameter.Identifier + " failed", e);
            }

            await _dialogService.ShowErrorAsync(AppResources.Editing_WriteErrorTitle, AppResources.Editing_WriteErrorMessage, AppResources.General_Ok);
        }
    }
}
