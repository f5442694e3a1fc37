using System;
using System.IO;
using System.Linq;
using PhotoOrganizerCore;
using System.Text.RegularExpressions;
using System.Reflection;
using System.Security.AccessControl;
using System.Runtime.Serialization;
using System.Security.Principal;
using QuareRel;

namespace PhotoOrganizer.ClassDictionary
{
    /// <summary>
    /// Static helpers that keep no state of their own; they read only the cOrganizeSettings passed
    /// in plus the shared cGlobalSettings placeholder strings and logger.
    /// </summary>
    public static class cSettingFunctions
    {
        /// <summary>
        /// Picks a .NET custom date format string through three nested switches: date order,
        /// delimiter, then two- or four-digit year. For example, YearMonthDay with Hyphen and
        /// yyMMdd gives "yy-MM-dd". Any combination that no case matches returns the empty string.
        /// </summary>
        public static string GetCurrentDatePattern(cEnums.ShootingDateFormat DateIndex, cEnums.ShootingDateDelimiter DelimiterIndex, cEnums.ShootingDatePattern SelectedDatePattern)
        {
            // Stays empty when no case matches; DateTime.ToString("") then falls back to the
            // general date and time format instead of throwing.
            string strDatePattern = "";
            switch (DateIndex)
            {
                case cEnums.ShootingDateFormat.YearMonthDay:
                    switch (DelimiterIndex)
                    {
                        case cEnums.ShootingDateDelimiter.Underline:
                            switch (SelectedDatePattern)
                            {
                                case cEnums.ShootingDatePattern.yyyyMMdd:
                                    strDatePattern = "yyyy_MM_dd";
                                    break;
                                case cEnums.ShootingDatePattern.yyMMdd:
                                    strDatePattern = "yy_MM_dd";
                                    break;
                                default:
                                    break;
                            }
                            break;
                        case cEnums.ShootingDateDelimiter.Hyphen:
                            switch (SelectedDatePattern)
                            {
                                case cEnums.ShootingDatePattern.yyyyMMdd:
                                    strDatePattern = "yyyy-MM-dd";
                                    break;
                                case cEnums.ShootingDatePattern.yyMMdd:
                                    strDatePattern = "yy-MM-dd";
                                    break;
                                default:
                                    break;
                            }
                            break;
                        case cEnums.ShootingDateDelimiter.None:
                            switch (SelectedDatePattern)
                            {
                                case cEnums.ShootingDatePattern.yyyyMMdd:
                                    strDatePattern = "yyyyMMdd";
                                    break;
                                case cEnums.ShootingDatePattern.yyMMdd:
                                    strDatePattern = "yyMMdd";
                                    break;
                                default:
                                    break;
                            }
                            break;
                        default:
                            break;
                    }
                    break;
                // Month and day come before the year in this branch; for example, Underline with
                // yyMMdd gives "MM_dd_yy" and None with yyyyMMdd gives "MMddyyyy".
                case cEnums.ShootingDateFormat.MonthDayYear:
                    switch (DelimiterIndex)
                    {
                        case cEnums.ShootingDateDelimiter.Underline:
                            switch (SelectedDatePattern)
                            {
                                case cEnums.ShootingDatePattern.yyyyMMdd:
                                    strDatePattern = "MM_dd_yyyy";
                                    break;
                                case cEnums.ShootingDatePattern.yyMMdd:
                                    strDatePattern = "MM_dd_yy";
                                    break;
                                default:
                                    break;
                            }
                            break;
                        case cEnums.ShootingDateDelimiter.Hyphen:
                            switch (SelectedDatePattern)
                            {
                                case cEnums.ShootingDatePattern.yyyyMMdd:
                                    strDatePattern = "MM-dd-yyyy";
                                    break;
                                case cEnums.ShootingDatePattern.yyMMdd:
                                    strDatePattern = "MM-dd-yy";
                                    break;
                                default:
                                    break;
                            }
                            break;
                        case cEnums.ShootingDateDelimiter.None:
                            switch (SelectedDatePattern)
                            {
                                case cEnums.ShootingDatePattern.yyyyMMdd:
                                    strDatePattern = "MMddyyyy";
                                    break;
                                case cEnums.ShootingDatePattern.yyMMdd:
                                    strDatePattern = "MMddyy";
                                    break;
                                default:
                                    break;
                            }
                            break;
                        default:
                            break;
                    }
                    break;
                case cEnums.ShootingDateFormat.DayMonthYear:
                    switch (DelimiterIndex)
                    {
                        case cEnums.ShootingDateDelimiter.Underline:
                            switch (SelectedDatePattern)
                            {
                                case cEnums.ShootingDatePattern.yyyyMMdd:
                                    strDatePattern = "yyyy_MM_dd";
                                    break;
                                case cEnums.ShootingDatePattern.yyMMdd:
                                    strDatePattern = "yy_MM_dd";
                                    break;
                                default:
                                    break;
                            }
                            break;
                        case cEnums.ShootingDateDelimiter.Hyphen:
                            switch (SelectedDatePattern)
                            {
                                case cEnums.ShootingDatePattern.yyyyMMdd:
                                    strDatePattern = "yyyy-MM-dd";
                                    break;
                                case cEnums.ShootingDatePattern.yyMMdd:
                                    strDatePattern = "yy-MM-dd";
                                    break;
                                default:
                                    break;
                            }
                            break;
                        case cEnums.ShootingDateDelimiter.None:
                            switch (SelectedDatePattern)
                            {
                                case cEnums.ShootingDatePattern.yyyyMMdd:
                                    strDatePattern = "yyyyMMdd";
                                    break;
                                case cEnums.ShootingDatePattern.yyMMdd:
                                    strDatePattern = "yyMMdd";
                                    break;
                                default:
                                    break;
                            }
                            break;
                        default:
                            break;
                    }
                    break;
                default:
                    break;
            }
            return strDatePattern;
        }

        /// <summary>
        /// Time counterpart of GetCurrentDatePattern, keyed on the same delimiter enum and always
        /// producing a 24-hour pattern. For example, Hyphen gives "HH-mm-ss" and None gives
        /// "HHmmss". GetItemtext and GetFileItemtext call it for the capture-time and organize-time
        /// options.
        /// </summary>
        public static string GetTimePattern(cEnums.ShootingDateDelimiter DelimiterIndex)
        {
            // Returned unchanged for a delimiter value without a case, which makes the caller's
            // ToString use the general format.
            string strDatePattern = "";
            switch (DelimiterIndex)
            {
                case cEnums.ShootingDateDelimiter.None:
                    strDatePattern = "HHmmss";
                    break;
                case cEnums.ShootingDateDelimiter.Hyphen:
                    strDatePattern = "HH-mm-ss";
                    break;
                case cEnums.ShootingDateDelimiter.Underline:
                    strDatePattern = "HH_mm_ss";
                    break;
                default:
                    break;
            }
            return strDatePattern;
        }

        /// <summary>
        /// Builds the preview file name shown for one naming scheme. It uses today's date for date
        /// parts and pads StartNumber with zeros to NumberOfDigit. All built-in schemes append
        /// ".jpg", the custom schemes return whatever GetCustomFileNameSampleString builds, and
        /// None returns "".
        /// </summary>
        public static string GetSampleImageName(cEnums.FileNameType fileNameType, cOrganizeSettings organizeSettings, int NumberOfDigit = 4, int StartNumber = 1, string FileNamePrefix = "IMG")
        {
            string TempName = "";
            // FileName.FileDelimiter is stored as a number and cast to the delimiter enum; with
            // None the parts are joined with no separator.
            string Delimiter = cSettingFunctions.GetDelimiter((cEnums.ShootingDateDelimiter)organizeSettings.FileName.FileDelimiter);

            switch (fileNameType)
            {
                case cEnums.FileNameType.PrefixNumber:
                    // Zero padding is the digit count minus the printed length of the start
                    // number. Defaults 4 and 1 give 3 zeros and "0001". A start of 12345 gives -1,
                    // so the loop does not run and the number prints in full without truncation. A
                    // minus sign counts toward the length.
                    int loops = NumberOfDigit - StartNumber.ToString().Length;
                    for (int LoopCounter = 0; LoopCounter < loops; LoopCounter++)
                    {
                        TempName += "0";
                    }
                    // With the default arguments and an Underline delimiter this yields
                    // "IMG_0001.jpg".
                    TempName = FileNamePrefix + Delimiter + TempName + StartNumber + ".jpg";
                    break;
                case cEnums.FileNameType.DateNumber:
                    int loops1 = NumberOfDigit - StartNumber.ToString().Length;
                    for (int LoopCounter = 0; LoopCounter < loops1; LoopCounter++)
                    {
                        TempName += "0";
                    }
                    // The date part is formatted with the pattern GetCurrentDatePattern builds
                    // from the three FileName settings. DateTime.Now.Date drops the time, so only
                    // the date fields matter. For YearMonthDay, Underline and yyyyMMdd the shape
                    // is "yyyy_MM_dd_0001.jpg".
                    TempName = DateTime.Now.Date.ToString(cSettingFunctions.GetCurrentDatePattern((cEnums.ShootingDateFormat)organizeSettings.FileName.FileDateFormat, (cEnums.ShootingDateDelimiter)organizeSettings.FileName.FileDelimiter, (cEnums.ShootingDatePattern)organizeSettings.FileName.FileDatePattern)) + Delimiter + TempName + StartNumber + ".jpg";
                    break;
                case cEnums.FileNameType.PrefixDateNumber:
                    int loops2 = NumberOfDigit - StartNumber.ToString().Length;
                    for (int LoopCounter = 0; LoopCounter < loops2; LoopCounter++)
                    {
                        TempName += "0";
                    }
                    // Prefix first, then date, then number, each joined by the delimiter; with
                    // Hyphen the shape is "IMG-<date>-0001.jpg".
                    TempName = FileNamePrefix + Delimiter + DateTime.Now.Date.ToString(cSettingFunctions.GetCurrentDatePattern((cEnums.ShootingDateFormat)organizeSettings.FileName.FileDateFormat, (cEnums.ShootingDateDelimiter)organizeSettings.FileName.FileDelimiter, (cEnums.ShootingDatePattern)organizeSettings.FileName.FileDatePattern)) + Delimiter + TempName + StartNumber + ".jpg";
                    break;
                case cEnums.FileNameType.DatePrefixNumber:
                    int loops3 = NumberOfDigit - StartNumber.ToString().Length;
                    for (int LoopCounter = 0; LoopCounter < loops3; LoopCounter++)
                    {
                        TempName += "0";
                    }
                    // Date first, then prefix, then number; the delimiter appears twice, once
                    // after the date and once after the prefix.
                    TempName = DateTime.Now.Date.ToString(cSettingFunctions.GetCurrentDatePattern((cEnums.ShootingDateFormat)organizeSettings.FileName.FileDateFormat, (cEnums.ShootingDateDelimiter)organizeSettings.FileName.FileDelimiter, (cEnums.ShootingDatePattern)organizeSettings.FileName.FileDatePattern)) + Delimiter + FileNamePrefix + Delimiter + TempName + StartNumber + ".jpg";
                    break;
                case cEnums.FileNameType.CameraModelNumber:
                    int loops4 = NumberOfDigit - StartNumber.ToString().Length;
                    for (int LoopCounter = 0; LoopCounter < loops4; LoopCounter++)
                    {
                        TempName += "0";
                    }
                    // The camera model is not read here; a fixed "Sample" word is joined to the
                    // padded number without any delimiter, for example "Sample0001.jpg".
                    TempName = "Sample" + TempName + StartNumber + ".jpg";
                    break;
                case cEnums.FileNameType.customFile1:
                    // Custom schemes return the custom slots' text without an added extension.
                    // NumberOfDigit and StartNumber still reach any number option in those slots.
                    TempName = GetCustomFileNameSampleString(organizeSettings.CustomFile1, organizeSettings, NumberOfDigit, StartNumber);
                    break;
                case cEnums.FileNameType.customFile2:
                    TempName = GetCustomFileNameSampleString(organizeSettings.CustomFile2, organizeSettings, NumberOfDigit, StartNumber);
                    break;
                case cEnums.FileNameType.customFile3:
                    TempName = GetCustomFileNameSampleString(organizeSettings.CustomFile3, organizeSettings, NumberOfDigit, StartNumber);
                    break;
                case cEnums.FileNameType.None:
                    break;
                default:
                    break;
            }
            return TempName;
        }

        /// <summary>
        /// Maps a delimiter choice to its separator character. Only Underline and Hyphen produce a
        /// character; None and any other value give "", so callers can concatenate the result
        /// unconditionally.
        /// </summary>
        public static string GetDelimiter(cEnums.ShootingDateDelimiter delimiterType)
        {
            string strDelimiter = "";
            switch (delimiterType)
            {
                case cEnums.ShootingDateDelimiter.Underline:
                    strDelimiter = "_";
                    break;
                case cEnums.ShootingDateDelimiter.Hyphen:
                    strDelimiter = "-";
                    break;
                default:
                    break;
            }
            return strDelimiter;
        }

        /// <summary>
        /// Builds the preview text of a custom folder layout by walking every public property of
        /// cCustomFolder and appending each slot's contribution in reflection order. No image is
        /// passed, so dates come from today and camera, owner and ISO show fixed labels. An
        /// exception anywhere, for example a property that is not a cOption or a null slot, is
        /// logged and ends the loop, and the text built up to that point is still returned.
        /// </summary>
        public static string GetCustomFolderSampleString(cCustomFolder optionList, cOrganizeSettings oOrganizeSettings)
        {
            string result = "";
            try
            {
                PropertyInfo[] properties = typeof(cCustomFolder).GetProperties();
                foreach (PropertyInfo pi in properties)
                {
                    cOption option = (cOption)pi.GetValue(optionList, null);
                    // A slot's custom text takes precedence; its OptionNumber is looked at only
                    // when the text is null or empty.
                    if (!string.IsNullOrEmpty(option.Customtext))
                    {
                        // Matches tokens of the form "<<letters:digits>>" without regard to case,
                        // where the digits are 1 to 9 only. "<<Year:2>>" matches; "<<Year>>" and
                        // "<<Year:0>>" do not.
                        Regex rx = new Regex(@"(<<(([a-z]){1,}:[1-9]{1,})>>)", RegexOptions.IgnoreCase);
                        if (rx.IsMatch(option.Customtext))
                        {
                            // Token text is expanded by GetCustomTex with no image, so each token
                            // becomes a preview value. Token text is appended untrimmed, while
                            // plain text is trimmed first.
                            result += GetCustomTex(option.Customtext, oOrganizeSettings);
                        }
                        else
                        {
                            result += option.Customtext.Trim();
                        }
                    }
                    else if (option.OptionNumber > -1)
                    {
                        // An OptionNumber of -1 or less marks an empty slot and adds nothing.
                        // Otherwise the number is cast straight to CustomFolderOptions, and
                        // Folder.Delimiter affects only the time options.
                        result += cSettingFunctions.GetItemtext((cEnums.CustomFolderOptions)option.OptionNumber, (cEnums.ShootingDateDelimiter)oOrganizeSettings.Folder.Delimiter);
                    }
                }
            }
            catch (Exception ex)
            {
                // The false argument is passed through to the logger; control then falls through
                // and the partial result is returned.
                cGlobalSettings.oLogger.WriteLogException("GetCustomFolderSampleString", ex, false);
            }
            return result;
        }

        /// <summary>
        /// Replaces each "&lt;&lt;letters:digits&gt;&gt;" token in a folder slot's custom text with
        /// the value of the matching CustomFolderOptions member from GetItemtext. With item null
        /// the values are previews. The match list is taken from the text as passed in, before any
        /// replacement is made.
        /// </summary>
        private static string GetCustomTex(string customText, cOrganizeSettings organizeSettings, cImageFileInfo item = null)
        {
            Regex rx = new Regex(@"(<<(([a-z]){1,}:[1-9]{1,})>>)", RegexOptions.IgnoreCase);
            foreach (Match match in rx.Matches(customText))
            {
                // Groups[1] is the whole token, brackets included. Removing every '<', '>' and ':'
                // turns "<<Year:2>>" into "Year2", and that string is then parsed as an enum
                // member name.
                string parameter = match.Groups[1].ToString().Replace("<", "").Replace(">", "").Replace(":", "");
                try
                {
                    // Enum.Parse without ignoreCase is case-sensitive and throws for a name that
                    // is not a member. That exception, or any exception raised by GetItemtext such
                    // as a failed owner lookup, is caught below.
                    switch ((cEnums.CustomFolderOptions)Enum.Parse(typeof(cEnums.CustomFolderOptions), parameter))
                    {
                        case cEnums.CustomFolderOptions.DateTakenDay:
                            // The token is replaced by the option's value, and then every '<' and
                            // '>' left anywhere in the whole text is stripped.
                            customText = customText.Replace(match.Groups[1].ToString(), cSettingFunctions.GetItemtext(cEnums.CustomFolderOptions.DateTakenDay, (cEnums.ShootingDateDelimiter)organizeSettings.Folder.Delimiter, item)).Replace("<", "").Replace(">", "");
                            break;
                        case cEnums.CustomFolderOptions.DateTakenYearLastTwoDigits:
                            customText = customText.Replace(match.Groups[1].ToString(), cSettingFunctions.GetItemtext(cEnums.CustomFolderOptions.DateTakenYearLastTwoDigits, (cEnums.ShootingDateDelimiter)organizeSettings.Folder.Delimiter, item)).Replace("<", "").Replace(">", "");
                            break;
                        case cEnums.CustomFolderOptions.DateTakenYear:
                            customText = customText.Replace(match.Groups[1].ToString(), cSettingFunctions.GetItemtext(cEnums.CustomFolderOptions.DateTakenYear, (cEnums.ShootingDateDelimiter)organizeSettings.Folder.Delimiter, item)).Replace("<", "").Replace(">", "");
                            break;
                        case cEnums.CustomFolderOptions.DateTakenMonth:
                            customText = customText.Replace(match.Groups[1].ToString(), cSettingFunctions.GetItemtext(cEnums.CustomFolderOptions.DateTakenMonth, (cEnums.ShootingDateDelimiter)organizeSettings.Folder.Delimiter, item)).Replace("<", "").Replace(">", "");
                            break;
                        case cEnums.CustomFolderOptions.DateTakenTime:
                            customText = customText.Replace(match.Groups[1].ToString(), cSettingFunctions.GetItemtext(cEnums.CustomFolderOptions.DateTakenTime, (cEnums.ShootingDateDelimiter)organizeSettings.Folder.Delimiter, item)).Replace("<", "").Replace(">", "");
                            break;
                        case cEnums.CustomFolderOptions.OrganizeTime:
                            customText = customText.Replace(match.Groups[1].ToString(), cSettingFunctions.GetItemtext(cEnums.CustomFolderOptions.OrganizeTime, (cEnums.ShootingDateDelimiter)organizeSettings.Folder.Delimiter, item)).Replace("<", "").Replace(">", "");
                            break;
                        case cEnums.CustomFolderOptions.CameraMaker:
                            customText = customText.Replace(match.Groups[1].ToString(), cSettingFunctions.GetItemtext(cEnums.CustomFolderOptions.CameraMaker, (cEnums.ShootingDateDelimiter)organizeSettings.Folder.Delimiter, item)).Replace("<", "").Replace(">", "");
                            break;
                        case cEnums.CustomFolderOptions.OwnerName:
                            customText = customText.Replace(match.Groups[1].ToString(), cSettingFunctions.GetItemtext(cEnums.CustomFolderOptions.OwnerName, (cEnums.ShootingDateDelimiter)organizeSettings.Folder.Delimiter, item)).Replace("<", "").Replace(">", "");
                            break;
                        case cEnums.CustomFolderOptions.ISO:
                            customText = customText.Replace(match.Groups[1].ToString(), cSettingFunctions.GetItemtext(cEnums.CustomFolderOptions.ISO, (cEnums.ShootingDateDelimiter)organizeSettings.Folder.Delimiter, item)).Replace("<", "").Replace(">", "");
                            break;
                        case cEnums.CustomFolderOptions.CameraModel:
                            customText = customText.Replace(match.Groups[1].ToString(), cSettingFunctions.GetItemtext(cEnums.CustomFolderOptions.CameraModel, (cEnums.ShootingDateDelimiter)organizeSettings.Folder.Delimiter, item)).Replace("<", "").Replace(">", "");
                            break;
                        // A parsed value with no case here leaves the text as it is for this
                        // match.
                        default:
                            break;
                    }
                }
                catch (Exception)
                {
                    // Any failure discards the substitutions already made and returns the literal
                    // "unknown", not cGlobalSettings.strUnknown.
                    return "unknown";
                }
            }
            return customText;
        }

        /// <summary>
        /// File-name counterpart of GetCustomTex. It parses tokens as CustomFileOptions, which adds
        /// the image-number and sequential-number cases, and forwards fileNumber and item to
        /// GetFileItemtext. NumberOfDigit and StartNumber are not forwarded, so preview numbers use
        /// that method's defaults of 4 and 1, giving "0001".
        /// </summary>
        private static string GetCustomFileText(string customText, cOrganizeSettings organizeSettings, int fileNumber = -1, cImageFileInfo item = null)
        {
            Regex rx = new Regex(@"(<<(([a-z]){1,}:[1-9]{1,})>>)", RegexOptions.IgnoreCase);
            foreach (Match match in rx.Matches(customText))
            {
                // Same token-to-name reduction as in GetCustomTex: "<<Year:2>>" becomes "Year2"
                // before parsing.
                string parameter = match.Groups[1].ToString().Replace("<", "").Replace(">", "").Replace(":", "");
                try
                {
                    switch ((cEnums.CustomFileOptions)Enum.Parse(typeof(cEnums.CustomFileOptions), parameter))
                    {
                        case cEnums.CustomFileOptions.DateTakenDay:
                            // As in the folder version, the token is swapped for its value and all
                            // remaining angle brackets in the text are then removed.
                            customText = customText.Replace(match.Groups[1].ToString(), cSettingFunctions.GetFileItemtext(cEnums.CustomFileOptions.DateTakenDay, organizeSettings, fileNumber, item)).Replace("<", "").Replace(">", "");
                            break;
                        case cEnums.CustomFileOptions.DateTakenYearLastTwoDigits:
                            customText = customText.Replace(match.Groups[1].ToString(), cSettingFunctions.GetFileItemtext(cEnums.CustomFileOptions.DateTakenYearLastTwoDigits, organizeSettings, fileNumber, item)).Replace("<", "").Replace(">", "");
                            break;
                        case cEnums.CustomFileOptions.DateTakenYear:
                            customText = customText.Replace(match.Groups[1].ToString(), cSettingFunctions.GetFileItemtext(cEnums.CustomFileOptions.DateTakenYear, organizeSettings, fileNumber, item)).Replace("<", "").Replace(">", "");
                            break;
                        case cEnums.CustomFileOptions.DateTakenMonth:
                            customText = customText.Replace(match.Groups[1].ToString(), cSettingFunctions.GetFileItemtext(cEnums.CustomFileOptions.DateTakenMonth, organizeSettings, fileNumber, item)).Replace("<", "").Replace(">", "");
                            break;
                        case cEnums.CustomFileOptions.DateTakenTime:
                            customText = customText.Replace(match.Groups[1].ToString(), cSettingFunctions.GetFileItemtext(cEnums.CustomFileOptions.DateTakenTime, organizeSettings, fileNumber, item)).Replace("<", "").Replace(">", "");
                            break;
                        case cEnums.CustomFileOptions.OrganizeTime:
                            customText = customText.Replace(match.Groups[1].ToString(), cSettingFunctions.GetFileItemtext(cEnums.CustomFileOptions.OrganizeTime, organizeSettings, fileNumber, item)).Replace("<", "").Replace(">", "");
                            break;
                        case cEnums.CustomFileOptions.CameraMaker:
                            customText = customText.Replace(match.Groups[1].ToString(), cSettingFunctions.GetFileItemtext(cEnums.CustomFileOptions.CameraMaker, organizeSettings, fileNumber, item)).Replace("<", "").Replace(">", "");
                            break;
                        case cEnums.CustomFileOptions.OwnerName:
                            customText = customText.Replace(match.Groups[1].ToString(), cSettingFunctions.GetFileItemtext(cEnums.CustomFileOptions.OwnerName, organizeSettings, fileNumber, item)).Replace("<", "").Replace(">", "");
                            break;
                        case cEnums.CustomFileOptions.ISO:
                            customText = customText.Replace(match.Groups[1].ToString(), cSettingFunctions.GetFileItemtext(cEnums.CustomFileOptions.ISO, organizeSettings, fileNumber, item)).Replace("<", "").Replace(">", "");
                            break;
                        case cEnums.CustomFileOptions.CameraModel:
                            customText = customText.Replace(match.Groups[1].ToString(), cSettingFunctions.GetFileItemtext(cEnums.CustomFileOptions.CameraModel, organizeSettings, fileNumber, item)).Replace("<", "").Replace(">", "");
                            break;
                        // Gives a real sequence number only when both an image and a non-negative
                        // fileNumber were passed in; otherwise it gives the padded sample "0001".
                        case cEnums.CustomFileOptions.ImageNumber:
                            customText = customText.Replace(match.Groups[1].ToString(), cSettingFunctions.GetFileItemtext(cEnums.CustomFileOptions.ImageNumber, organizeSettings, fileNumber, item)).Replace("<", "").Replace(">", "");
                            break;
                        case cEnums.CustomFileOptions.SequentialNumber:
                            customText = customText.Replace(match.Groups[1].ToString(), cSettingFunctions.GetFileItemtext(cEnums.CustomFileOptions.SequentialNumber, organizeSettings, fileNumber, item)).Replace("<", "").Replace(">", "");
                            break;
                        default:
                            break;
                    }
                }
                catch (Exception)
                {
                    // Any parse or lookup failure returns the literal "unknown" and drops the
                    // partial substitutions.
                    return "unknown";
                }
            }
            return customText;
        }

        /// <summary>
        /// Returns the text for one folder option. With item null it gives preview values: today's
        /// date parts, the current time, or fixed labels such as "ISO". With an image it reads the
        /// EXIF data, and a CaptureDate equal to DateTime.MinValue counts as a missing date and
        /// yields cGlobalSettings.strUnknown. delimiterType affects only the two time options.
        /// </summary>
        public static string GetItemtext(cEnums.CustomFolderOptions option, cEnums.ShootingDateDelimiter delimiterType, cImageFileInfo item = null)
        {
            string result = "";
            switch (option)
            {
                case cEnums.CustomFolderOptions.DateTakenYearLastTwoDigits:
                    if (item == null)
                    {
                        // Custom format "yy" prints the last two digits of the year, so a year
                        // ending in 07 gives "07".
                        result = DateTime.Now.Date.ToString("yy");
                    }
                    else if (item.exifInfo.CaptureDate == DateTime.MinValue)
                    {
                        // A capture date still at DateTime.MinValue is treated as never read from
                        // the file.
                        result = cGlobalSettings.strUnknown;
                    }
                    else
                    {
                        result = item.exifInfo.CaptureDate.Date.ToString("yy");
                    }
                    break;
                case cEnums.CustomFolderOptions.DateTakenYear:
                    {
                        if (item == null)
                        {
                            // "yyyy" gives the four-digit year of today for the preview.
                            result = DateTime.Now.Date.ToString("yyyy");
                        }
                        else if (item.exifInfo.CaptureDate == DateTime.MinValue)
                        {
                            result = cGlobalSettings.strUnknown;
                        }
                        else
                        {
                            result = item.exifInfo.CaptureDate.Date.ToString("yyyy");
                        }
                        break;
                    }
                case cEnums.CustomFolderOptions.DateTakenMonth:
                    {
                        if (item == null)
                        {
                            // "MM" is the zero-padded month number, from "01" to "12".
                            result = DateTime.Now.Date.ToString("MM");
                        }
                        else if (item.exifInfo.CaptureDate == DateTime.MinValue)
                        {
                            result = cGlobalSettings.strUnknown;
                        }
                        else
                        {
                            result = item.exifInfo.CaptureDate.Date.ToString("MM");
                        }
                        break;
                    }
                case cEnums.CustomFolderOptions.DateTakenDay:
                    {
                        if (item == null)
                        {
                            // "dd" is the zero-padded day of the month, from "01" to "31".
                            result = DateTime.Now.Date.ToString("dd");
                        }
                        else if (item.exifInfo.CaptureDate == DateTime.MinValue)
                        {
                            result = cGlobalSettings.strUnknown;
                        }
                        else
                        {
                            result = item.exifInfo.CaptureDate.Date.ToString("dd");
                        }
                        break;
                    }
                case cEnums.CustomFolderOptions.DateTakenTime:
                    if (item == null)
                    {
                        // Preview time uses the current clock, formatted through GetTimePattern,
                        // so a Hyphen delimiter gives text like "HH-mm-ss".
                        result = DateTime.Now.ToString(cSettingFunctions.GetTimePattern(delimiterType));
                    }
                    else
                    {
                        // Unlike the date branches, this one formats CaptureDate as it stands,
                        // with no MinValue test.
                        result = item.exifInfo.CaptureDate.ToString(cSettingFunctions.GetTimePattern(delimiterType));
                    }
                    break;
                case cEnums.CustomFolderOptions.OrganizeTime:
                    // Always the current clock time, even when an image is passed, so the same
                    // file gives different text each time it is organized.
                    result = DateTime.Now.ToString(cSettingFunctions.GetTimePattern(delimiterType));
                    break;
                case cEnums.CustomFolderOptions.CameraMaker:
                    if (item == null)
                    {
                        // Fixed label used when no image is passed.
                        result = "Camera Maker";
                    }
                    else if (!string.IsNullOrEmpty(item.exifInfo.CameraMaker))
                    {
                        // An empty or null EXIF maker falls through to
                        // cGlobalSettings.strUnknownCameraMaker.
                        result = item.exifInfo.CameraMaker;
                    }
                    else
                    {
                        result = cGlobalSettings.strUnknownCameraMaker;
                    }
                    break;
                case cEnums.CustomFolderOptions.OwnerName:
                    if (item == null)
                    {
                        result = "Owner Name";
                    }
                    else
                    {
                        // Reads the file's owner from its access-control list as an NTAccount,
                        // whose text has the "DOMAIN\name" form; the backslash is kept here.
                        // GetAccessControl throws if the file is missing or access is denied.
                        // GetCustomTex turns that into "unknown", but the other callers shown here
                        // have no catch around this call.
                        result = File.GetAccessControl(item.fileItem.FullPath).GetOwner(typeof(NTAccount)).ToString();
                    }
                    break;
                case cEnums.CustomFolderOptions.ISO:
                    if (item == null)
                    {
                        result = "ISO";
                    }
                    else
                    {
                        // An empty ISO string is replaced by cGlobalSettings.strUnknownISO; any
                        // other value, including null, is returned unchanged.
                        result = item.exifInfo.ISOSpeedRating;
                        if (result == "")
                        {
                            result = cGlobalSettings.strUnknownISO;
                        }
                    }
                    break;
                case cEnums.CustomFolderOptions.CameraModel:
                    if (item == null)
                    {
                        result = "Camera Model";
                    }
                    else if (item.exifInfo.CameraModel != null && item.exifInfo.CameraModel != "")
                    {
                        result = item.exifInfo.CameraModel;
                    }
                    else
                    {
                        result = cGlobalSettings.strUnknownCamerModel;
                    }
                    break;
                default:
                    break;
            }
            return result;
        }

        /// <summary>
        /// Builds the preview text of a custom file-name layout, walking every public property of
        /// cCustomFile in reflection order as the folder version does. NumberOfDigit and
        /// StartNumber reach only slots that hold an option number; token text goes through
        /// GetCustomFileText with its defaults. No extension is added. Exceptions are logged, and
        /// the partial text is returned.
        /// </summary>
        public static string GetCustomFileNameSampleString(cCustomFile optionList, cOrganizeSettings oOrganizeSettings, int NumberOfDigit = 4, int StartNumber = 1)
        {
            string result = "";
            try
            {
                PropertyInfo[] properties = typeof(cCustomFile).GetProperties();
                foreach (PropertyInfo pi in properties)
                {
                    cOption option = (cOption)pi.GetValue(optionList, null);
                    if (!string.IsNullOrEmpty(option.Customtext))
                    {
                        Regex rx = new Regex(@"(<<(([a-z]){1,}:[1-9]{1,})>>)", RegexOptions.IgnoreCase);
                        if (rx.IsMatch(option.Customtext))
                        {
                            // Called with no image and a fileNumber of -1, so every token becomes
                            // a preview value.
                            result += GetCustomFileText(option.Customtext, oOrganizeSettings);
                        }
                        else
                        {
                            result += option.Customtext.Trim();
                        }
                    }
                    else if (option.OptionNumber > -1)
                    {
                        // A fileNumber of -1 and a null item force the sample branch of the number
                        // options; for example, 3 digits and start 7 give "007".
                        result += cSettingFunctions.GetFileItemtext((cEnums.CustomFileOptions)option.OptionNumber, oOrganizeSettings, -1, null, NumberOfDigit, StartNumber);
                    }
                }
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException("GetCustomFileNameSampleString", ex, false);
            }
            return result;
        }

        /// <summary>
        /// Returns the text for one file-name option. It differs from GetItemtext in five ways.
        /// Time options use FileName.FileDelimiter, the owner's backslash is replaced, ISO has no
        /// fallback, a missing model gives the general strUnknown, and two number options exist.
        /// Number options use GetImageSequenceNumber only when both item and a non-negative
        /// fileNumber are given; otherwise NumberOfDigit and StartNumber build a padded sample.
        /// </summary>
        public static string GetFileItemtext(cEnums.CustomFileOptions option, cOrganizeSettings oOrganizeSettings, int fileNumber = -1, cImageFileInfo item = null, int NumberOfDigit = 4, int StartNumber = 1)
        {
            string result = "";
            switch (option)
            {
                case cEnums.CustomFileOptions.DateTakenYearLastTwoDigits:
                    if (item == null)
                    {
                        result = DateTime.Now.Date.ToString("yy");
                    }
                    else if (item.exifInfo.CaptureDate == DateTime.MinValue)
                    {
                        // The date is treated as missing when CaptureDate was never set from EXIF.
                        result = cGlobalSettings.strUnknown;
                    }
                    else
                    {
                        result = item.exifInfo.CaptureDate.Date.ToString("yy");
                    }
                    break;
                case cEnums.CustomFileOptions.DateTakenYear:
                    {
                        if (item == null)
                        {
                            result = DateTime.Now.Date.ToString("yyyy");
                        }
                        else if (item.exifInfo.CaptureDate == DateTime.MinValue)
                        {
                            result = cGlobalSettings.strUnknown;
                        }
                        else
                        {
                            result = item.exifInfo.CaptureDate.Date.ToString("yyyy");
                        }
                        break;
                    }
                case cEnums.CustomFileOptions.DateTakenMonth:
                    {
                        if (item == null)
                        {
                            result = DateTime.Now.Date.ToString("MM");
                        }
                        else if (item.exifInfo.CaptureDate == DateTime.MinValue)
                        {
                            result = cGlobalSettings.strUnknown;
                        }
                        else
                        {
                            result = item.exifInfo.CaptureDate.Date.ToString("MM");
                        }
                        break;
                    }
                case cEnums.CustomFileOptions.DateTakenDay:
                    {
                        if (item == null)
                        {
                            result = DateTime.Now.Date.ToString("dd");
                        }
                        else if (item.exifInfo.CaptureDate == DateTime.MinValue)
                        {
                            result = cGlobalSettings.strUnknown;
                        }
                        else
                        {
                            result = item.exifInfo.CaptureDate.Date.ToString("dd");
                        }
                        break;
                    }
                case cEnums.CustomFileOptions.DateTakenTime:
                    if (item == null)
                    {
                        // The time pattern comes from the file-name delimiter setting, not from
                        // the folder delimiter that GetItemtext uses.
                        result = DateTime.Now.ToString(cSettingFunctions.GetTimePattern((cEnums.ShootingDateDelimiter)oOrganizeSettings.FileName.FileDelimiter));
                    }
                    else
                    {
                        result = item.exifInfo.CaptureDate.ToString(cSettingFunctions.GetTimePattern((cEnums.ShootingDateDelimiter)oOrganizeSettings.FileName.FileDelimiter));
                    }
                    break;
                case cEnums.CustomFileOptions.OrganizeTime:
                    // Current clock time, whether or not an image is passed.
                    result = DateTime.Now.ToString(cSettingFunctions.GetTimePattern((cEnums.ShootingDateDelimiter)oOrganizeSettings.FileName.FileDelimiter));
                    break;
                case cEnums.CustomFileOptions.CameraMaker:
                    if (item == null)
                    {
                        result = "Camera Maker";
                    }
                    else if (!string.IsNullOrEmpty(item.exifInfo.CameraMaker))
                    {
                        result = item.exifInfo.CameraMaker;
                    }
                    else
                    {
                        result = cGlobalSettings.strUnknownCameraMaker;
                    }
                    break;
                case cEnums.CustomFileOptions.OwnerName:
                    if (item == null)
                    {
                        result = "Owner Name";
                    }
                    else
                    {
                        // The owner account text has the "DOMAIN\name" form, and a backslash
                        // cannot appear in a Windows file name.
                        result = File.GetAccessControl(item.fileItem.FullPath).GetOwner(typeof(NTAccount)).ToString();
                        // Every backslash is replaced with the string
                        // EnumUtils.stringValueOfDescAttr returns for the file-name delimiter
                        // value.
                        result = result.Replace("\\", EnumUtils.stringValueOfDescAttr((cEnums.ShootingDateDelimiter)oOrganizeSettings.FileName.FileDelimiter));
                    }
                    break;
                case cEnums.CustomFileOptions.ISO:
                    if (item == null)
                    {
                        result = "ISO";
                    }
                    else
                    {
                        // Copied as it is; an empty ISO value stays empty here, with no unknown
                        // placeholder.
                        result = item.exifInfo.ISOSpeedRating;
                    }
                    break;
                case cEnums.CustomFileOptions.CameraModel:
                    if (item == null)
                    {
                        result = "Camera Model";
                    }
                    else if (string.IsNullOrEmpty(item.exifInfo.CameraModel))
                    {
                        // Falls back to the general strUnknown. GetCustomFileName stops appending
                        // further slots once its result contains that string.
                        result = cGlobalSettings.strUnknown;
                    }
                    else
                    {
                        result = item.exifInfo.CameraModel;
                    }
                    break;
                case cEnums.CustomFileOptions.ImageNumber:
                    // Both an image and a non-negative fileNumber are required for the real
                    // number. Otherwise StartNumber is padded to NumberOfDigit, so the defaults
                    // give "0001".
                    if (item != null && fileNumber > -1)
                    {
                        result = GetImageSequenceNumber(fileNumber, oOrganizeSettings);
                    }
                    else
                    {
                        int loops = NumberOfDigit - StartNumber.ToString().Length;
                        for (int LoopCounter = 0; LoopCounter < loops; LoopCounter++)
                        {
                            result += "0";
                        }
                        result += StartNumber;
                    }
                    break;
                case cEnums.CustomFileOptions.SequentialNumber:
                    // Computed exactly like the image-number option, with the same inputs and the
                    // same padding.
                    if (item != null && fileNumber > -1)
                    {
                        result = GetImageSequenceNumber(fileNumber, oOrganizeSettings);
                    }
                    else
                    {
                        int loops = NumberOfDigit - StartNumber.ToString().Length;
                        for (int LoopCounter = 0; LoopCounter < loops; LoopCounter++)
                        {
                            result += "0";
                        }
                        result += StartNumber;
                    }
                    break;
                default:
                    break;
            }
            return result;
        }

        /// <summary>
        /// Turns a file's position into its name number. The position is offset by FileName.Start
        /// and left-padded with zeros to FileName.Digit. With Start 1 and Digit 4, position 0 gives
        /// "0001" and position 9 gives "0010". A number longer than Digit is printed in full,
        /// without truncation.
        /// </summary>
        public static string GetImageSequenceNumber(int ImageNumber, cOrganizeSettings oOrganizeSettings)
        {
            string result = "";
            // The offset is applied before the length is measured, so the padding reflects the
            // final number.
            ImageNumber += oOrganizeSettings.FileName.Start;
            int loops = oOrganizeSettings.FileName.Digit - ImageNumber.ToString().Length;
            for (int LoopCounter = 0; LoopCounter < loops; LoopCounter++)
            {
                result += "0";
            }
            return result + ImageNumber;
        }

        /// <summary>
        /// Builds the combo-box label for a folder layout from the cCustomFolder slots in
        /// reflection order. Custom text is shown raw, neither trimmed nor expanded, and is joined
        /// with a space. Option slots appear as "&lt;&lt;EnumName&gt;&gt;" and are joined with an
        /// underscore. For example, DateTakenYear followed by the text "Trip" gives
        /// "&lt;&lt;DateTakenYear&gt;&gt; Trip", and the reverse order gives
        /// "Trip_&lt;&lt;DateTakenYear&gt;&gt;".
        /// </summary>
        public static string GetFolderComboBoxString(cCustomFolder customOptions)
        {
            string result = "";
            PropertyInfo[] customFolderProperties = typeof(cCustomFolder).GetProperties();
            foreach (PropertyInfo pi in customFolderProperties)
            {
                cOption option = (cOption)pi.GetValue(customOptions, null);
                if (!string.IsNullOrEmpty(option.Customtext))
                {
                    if (result == "")
                    {
                        result = option.Customtext;
                    }
                    else if (result != "")
                    {
                        result = result + " " + option.Customtext;
                    }
                }
                else if (option.OptionNumber > -1)
                {
                    // Casting an int that is not a defined member is allowed; its ToString then
                    // prints the number instead of a name.
                    cEnums.CustomFolderOptions optionTypeValue = (cEnums.CustomFolderOptions)option.OptionNumber;
                    if (result == "")
                    {
                        result = string.Format("<<{0}>>", optionTypeValue.ToString());
                    }
                    else
                    {
                        result = result + "_" + string.Format("<<{0}>>", optionTypeValue.ToString());
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// File-layout version of GetFolderComboBoxString. Option slots are written as
        /// "&lt;&lt;Custom_EnumName&gt;&gt;", and every part, text or option, is joined with a
        /// single space. For example, ImageNumber followed by the text "x" gives
        /// "&lt;&lt;Custom_ImageNumber&gt;&gt; x".
        /// </summary>
        public static string GetFileComboBoxString(cCustomFile customOptions)
        {
            string result = "";
            PropertyInfo[] customFileProperties = typeof(cCustomFile).GetProperties();
            foreach (PropertyInfo pi in customFileProperties)
            {
                cOption option = (cOption)pi.GetValue(customOptions, null);
                if (!string.IsNullOrEmpty(option.Customtext))
                {
                    if (result == "")
                    {
                        result = option.Customtext;
                    }
                    else if (result != "")
                    {
                        result = result + " " + option.Customtext;
                    }
                }
                else if (option.OptionNumber > -1)
                {
                    cEnums.CustomFileOptions optionTypeValue = (cEnums.CustomFileOptions)option.OptionNumber;
                    if (result == "")
                    {
                        result = string.Format("<<Custom_{0}>>", optionTypeValue.ToString());
                    }
                    else
                    {
                        result = result + " " + string.Format("<<Custom_{0}>>", optionTypeValue.ToString());
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Builds the final file name for one image from the cCustomFile slots in reflection order
        /// and then appends the original extension. As soon as the accumulated name contains
        /// cGlobalSettings.strUnknown, all later slots are skipped, so a missing value ends the
        /// name at that point. Exceptions from the option helpers are not caught here.
        /// </summary>
        public static string GetCustomFileName(string currentFileName, cImageFileInfo item, cCustomFile OptionsList, int fileNumber, cOrganizeSettings oOrganizeSettings)
        {
            string ResultFileName = "";
            // Path.GetExtension keeps the leading dot, so "a.JPG" gives ".JPG", and it returns ""
            // when the name has no extension.
            string strExecutableFileExtension = Path.GetExtension(currentFileName);
            PropertyInfo[] properties = typeof(cCustomFile).GetProperties();
            foreach (PropertyInfo pi in properties)
            {
                // The check runs before each slot is read. If the date slot yields strUnknown, for
                // example, any number or model slots after it are never appended.
                if (!ResultFileName.Contains(cGlobalSettings.strUnknown))
                {
                    cOption option = (cOption)pi.GetValue(OptionsList, null);
                    if (!string.IsNullOrEmpty(option.Customtext))
                    {
                        // Token expansion is attempted only when the text contains a
                        // "<<Custom_letters:digits>>" token, the "Custom_" form written by
                        // GetFileComboBoxString; other text is appended after trimming.
                        Regex rx = new Regex(@"(<<Custom_(([a-z]){1,}:[1-9]{1,})>>)", RegexOptions.IgnoreCase);
                        if (rx.IsMatch(option.Customtext))
                        {
                            ResultFileName += GetCustomFileText(option.Customtext, oOrganizeSettings, fileNumber, item);
                        }
                        else
                        {
                            ResultFileName += option.Customtext.Trim();
                        }
                    }
                    else if (option.OptionNumber > -1)
                    {
                        // Passes the real image and fileNumber, so number options come from
                        // GetImageSequenceNumber and the other options from EXIF.
                        ResultFileName += cSettingFunctions.GetFileItemtext((cEnums.CustomFileOptions)option.OptionNumber, oOrganizeSettings, fileNumber, item);
                    }
                }
            }
            // Joins the name and extension directly, adding no separator of its own.
            return string.Format("{0}{1}", ResultFileName, strExecutableFileExtension);
        }

        /// <summary>
        /// Builds a folder path for one image from the cCustomFolder slots and joins it to
        /// destination with PathEx.Combine. Parts are concatenated with no separator added, so any
        /// backslashes or spaces must come from the slots' own text. Parts equal to
        /// cGlobalSettings.strUnknown are dropped under the rule described below, and
        /// MergeUnknownSegments then collapses runs of repeated unknown text.
        /// </summary>
        public static string GetCustomFolderPath(string destination, cImageFileInfo item, cCustomFolder OptionsList, cOrganizeSettings oOrganizeSettings)
        {
            string result = "";
            // Holds the current slot's text across the checks below; it is cleared only after the
            // text has been appended.
            string strCustomText = "";
            PropertyInfo[] properties = typeof(cCustomFolder).GetProperties();
            foreach (PropertyInfo pi in properties)
            {
                cOption option = (cOption)pi.GetValue(OptionsList, null);
                if (!string.IsNullOrEmpty(option.Customtext))
                {
                    // Same "<<Custom_letters:digits>>" test used for file names; any other text is
                    // trimmed and used as it stands.
                    Regex rx = new Regex(@"(<<Custom_(([a-z]){1,}:[1-9]{1,})>>)", RegexOptions.IgnoreCase);
                    if (rx.IsMatch(option.Customtext))
                    {
                        // Tokens are expanded against the real image, so a failed owner lookup or
                        // an unparsable name returns "unknown" from GetCustomTex.
                        strCustomText = GetCustomTex(option.Customtext, oOrganizeSettings, item);
                    }
                    else
                    {
                        strCustomText = option.Customtext.Trim();
                    }
                }
                else if (option.OptionNumber > -1)
                {
                    // May yield strUnknown, the unknown camera strings, or a "DOMAIN\name" owner.
                    // A failing owner lookup throws out of this method.
                    strCustomText = cSettingFunctions.GetItemtext((cEnums.CustomFolderOptions)option.OptionNumber, (cEnums.ShootingDateDelimiter)oOrganizeSettings.Folder.Delimiter, item);
                }
                if (!string.IsNullOrEmpty(strCustomText))
                {
                    // Applies when FileFunctions.SplitPath finds no segment in the path so far
                    // other than strUnknown, or when the path already contains strUnknown
                    // anywhere.
                    if (!FileFunctions.SplitPath(result).Where(p => string.Compare(p, cGlobalSettings.strUnknown, true) != 0).Any() || result.Contains(cGlobalSettings.strUnknown))
                    {
                        // RemoveEndBackSlash runs before the case-insensitive comparison, so a
                        // part that is strUnknown plus a trailing backslash also counts as unknown
                        // and is skipped.
                        if (string.Compare(FileFunctions.RemoveEndBackSlash(strCustomText), cGlobalSettings.strUnknown, true) == 0)
                        {
                            // A skipped part that ended in a space still leaves one space behind,
                            // unless the path already ends in one, so the neighbouring text does
                            // not run together.
                            if (strCustomText.EndsWith(" ") && !result.EndsWith(" "))
                            {
                                result += " ";
                            }
                            // continue skips both the append and the reset of strCustomText.
                            continue;
                        }
                    }
                    // No separator is inserted. A year option, a "\" text slot and a month option
                    // give the shape "yyyy\MM".
                    result += strCustomText;
                    strCustomText = "";
                }
            }
            // FileFunctions clean-up runs before merging, so MergeUnknownSegments works on the
            // final relative text.
            result = FileFunctions.RemoveEndBackSlashIfIsFirstChar(result);
            result = MergeUnknownSegments(result);
            // The relative layout is joined onto the destination folder by PathEx.Combine.
            return PathEx.Combine(destination, result);
        }

        /// <summary>
        /// Collapses repeated unknown text; writing U for cGlobalSettings.strUnknown, "U U ", "U\U
        /// U", "U\U " and "U U\U" each become a single U. The else-if chain applies only the first
        /// pattern found, although Replace rewrites every occurrence of that one pattern. For
        /// example, "U\U U\photos" fails the first test, matches the second and becomes "U\photos".
        /// </summary>
        private static string MergeUnknownSegments(string result)
        {
            if (result.Contains(cGlobalSettings.strUnknown + " " + cGlobalSettings.strUnknown + " "))
            {
                result = result.Replace(cGlobalSettings.strUnknown + " " + cGlobalSettings.strUnknown + " ", cGlobalSettings.strUnknown);
            }
            else if (result.Contains(cGlobalSettings.strUnknown + "\\" + cGlobalSettings.strUnknown + " " + cGlobalSettings.strUnknown))
            {
                result = result.Replace(cGlobalSettings.strUnknown + "\\" + cGlobalSettings.strUnknown + " " + cGlobalSettings.strUnknown, cGlobalSettings.strUnknown);
            }
            else if (result.Contains(cGlobalSettings.strUnknown + "\\" + cGlobalSettings.strUnknown + " "))
            {
                result = result.Replace(cGlobalSettings.strUnknown + "\\" + cGlobalSettings.strUnknown + " ", cGlobalSettings.strUnknown);
            }
            else if (result.Contains(cGlobalSettings.strUnknown + " " + cGlobalSettings.strUnknown + "\\" + cGlobalSettings.strUnknown))
            {
                result = result.Replace(cGlobalSettings.strUnknown + " " + cGlobalSettings.strUnknown + "\\" + cGlobalSettings.strUnknown, cGlobalSettings.strUnknown);
            }
            return result;
        }

        /// <summary>
        /// 設定物件深層拷貝
        /// </summary>
        /// <param name="other"></param>
        /// <returns></returns>
        public static cOrganizeSettings DeepCopy(cOrganizeSettings other)
        {
            // Copies the settings graph by writing it to memory and reading it back with
            // DataContractSerializer, so the returned object shares no references with the input.
            // Only members the serializer handles are carried over, and a type it cannot serialize
            // makes the call throw.
            using (MemoryStream ms = new MemoryStream())
            {
                DataContractSerializer serializer = new DataContractSerializer(typeof(cOrganizeSettings));
                serializer.WriteObject(ms, other);
                // WriteObject leaves the stream at its end; rewinding to the start lets ReadObject
                // see the XML that was just written.
                ms.Position = 0;
                return (cOrganizeSettings)serializer.ReadObject(ms);
            }
        }

        /// <summary>
        /// Reports whether any cCustomFile slot holds the ImageNumber or SequentialNumber option.
        /// Only OptionNumber is examined, so tokens inside custom text are not counted. A match
        /// returns true at once. A reflection or cast failure is logged and gives false.
        /// </summary>
        public static bool FileContainImageNumber(cCustomFile option)
        {
            bool result = false;
            try
            {
                PropertyInfo[] properties = typeof(cCustomFile).GetProperties();
                foreach (PropertyInfo pi in properties)
                {
                    // A null slot throws on the next line; that exception is caught, and false is
                    // returned.
                    cOption op = (cOption)pi.GetValue(option, null);
                    if (op.OptionNumber > -1)
                    {
                        if (op.OptionNumber == (int)cEnums.CustomFileOptions.ImageNumber ||
                            op.OptionNumber == (int)cEnums.CustomFileOptions.SequentialNumber)
                        {
                            return true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException("FileContainImageNumber", ex, false);
            }
            return result;
        }

        /// <summary>
        /// Reports whether any cCustomFile slot's option number is DateTakenDay or
        /// DateTakenYearLastTwoDigits. Slots holding DateTakenYear or DateTakenMonth, and date
        /// tokens in custom text, are not counted. Failures are logged and give false.
        /// </summary>
        public static bool FileContainImageDate(cCustomFile option)
        {
            bool result = false;
            try
            {
                PropertyInfo[] properties = typeof(cCustomFile).GetProperties();
                foreach (PropertyInfo pi in properties)
                {
                    cOption op = (cOption)pi.GetValue(option, null);
                    if (op.OptionNumber > -1)
                    {
                        if (op.OptionNumber == (int)cEnums.CustomFileOptions.DateTakenDay ||
                            op.OptionNumber == (int)cEnums.CustomFileOptions.DateTakenYearLastTwoDigits)
                        {
                            return true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException("FileContainImageDate", ex, false);
            }
            return result;
        }

        /// <summary>
        /// Folder-layout version of FileContainImageDate, comparing against the CustomFolderOptions
        /// values for DateTakenDay and DateTakenYearLastTwoDigits. It returns true at the first
        /// match and gives false, after logging, on any failure.
        /// </summary>
        public static bool FolderContainImageDate(cCustomFolder option)
        {
            bool result = false;
            try
            {
                PropertyInfo[] properties = typeof(cCustomFolder).GetProperties();
                foreach (PropertyInfo pi in properties)
                {
                    cOption op = (cOption)pi.GetValue(option, null);
                    if (op.OptionNumber > -1)
                    {
                        if (op.OptionNumber == (int)cEnums.CustomFolderOptions.DateTakenDay ||
                            op.OptionNumber == (int)cEnums.CustomFolderOptions.DateTakenYearLastTwoDigits)
                        {
                            return true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException("FolderContainImageDate", ex, false);
            }
            return result;
        }
    }
}
