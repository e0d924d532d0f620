/*
 * Looks in the local machine's RunOnce registry key, in the view that matches the operating
 * system's bitness, for a value named "rraReboot110". When the value exists, it asks the user
 * whether to restart now, in Korean for the ko-KR culture and in English otherwise, and on Yes
 * starts shutdown.exe with an immediate restart. It returns true whenever the value exists,
 * whatever the answer, and false otherwise, so a caller can stop startup on true.
 */
namespace Talretec.Static
{
    using Microsoft.Win32;
    using System;
    using System.Diagnostics;
    using System.Globalization;
    using System.Windows;

    public class CommonUtil
    {
        public static bool IsRequiredReboot()
        {
            using RegistryKey openKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, System.Environment.Is64BitOperatingSystem ? RegistryView.Registry64 : RegistryView.Registry32);
            if (openKey != null)
            {
                using RegistryKey regKey = openKey.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\RunOnce", false);
                if (regKey != null && regKey.GetValue("rraReboot110") != null)
                {
                    // 재부팅 메세지 처리.
                    string message = null;
                    // The culture name is compared exactly, so any culture other than "ko-KR" gets
                    // the English message.
                    if (CultureInfo.CurrentCulture.Name == "ko-KR")
                    {
                        message = "한컴오피스가 정상적으로 업데이트되지 않았습니다. 컴퓨터를 다시 시작하지 않으면 한컴오피스를 실행할 수 없습니다. 지금 다시 시작하시겠습니까?";
                    }
                    else
                    {
                        message = "Drameza Office was not updated correctly. Drameza Office cannot be run until you restart your computer. Do you want to restart it now?";
                    }

                    if (MessageBox.Show(message, Process.GetCurrentProcess().ProcessName, MessageBoxButton.YesNo) == MessageBoxResult.Yes)
                    {
                        // "-r -t 0" asks for a restart with no delay.
                        Process.Start("shutdown.exe", "-r -t 0");
                    }
                    return true;
                }
            }

            return false;
        }
    }
}
