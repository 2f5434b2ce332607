/*
 * Abstracts message boxes: error and information notices, and a question that returns the user's
 * button.
 */
using System;
using System.Windows;

namespace IXRANEX.Lab
{
    public interface IDialogService
    {
        void ShowErrorMessage(String v);
        MessageBoxResult AskUser(String v);
        void ShowInformationMessage(String v);
    }
}
