/*
 * Turns prompt identifiers into audio file paths inside a prompt set, spells numbers and
 * quantities as sequences of such files, and plays a finished list on a call. Paths are read
 * lazily from system parameters: a prompt root, with set folders under its Sets subfolder.
 * GetPromptSet chooses the set, GetPromptFile resolves one id within it, MakeNumber and MakeQty
 * append several files, and GetPrompts combines these for a whole Prompt_Info list that
 * PlayForeground sends to the call.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.IO;
using SOLLAVEX.Configuration;

namespace QMgrPlugIn
{
    public static class PromptBuilder
    {
        static PromptBuilder()
        {
            custom_prompts = new Dictionary<string, string>();
        }

        /// <summary>
        /// Maps a prompt id to a file name without extension; a hit here takes priority over the
        /// prompt set's own entries.
        /// </summary>
        static readonly Dictionary<string, string> custom_prompts;

        static void PreparePaths()
        {
            try
            {
                // Runs the lookup only while prompts_path_ is null; if reading the parameter
                // throws, the error is logged and the field stays null, so the next call tries
                // again.
                if (prompts_path_ == null)
                {
                    prompts_path_ = SOLLAVEX.Configuration.PhoneSystem.Root.GetParameterValue("IVRPROMPTPATH");
                    sets_path_ = Path.Combine(prompts_path_, "Sets");
                }
            }
            catch(Exception ex)
            {
                Logging.QLog.Print(Logging.LogEntry.Id.Exception, "PromptBuilder.PreparePaths", ex);
            }
        }

        /// <summary>
        /// Reduces full paths to bare file names so the play log line stays short.
        /// </summary>
        static IEnumerable<string> Files_Only(IEnumerable<string> seq)
        {
            foreach(var str in seq)
            {
                yield return Path.GetFileName(str);
            }
        }

        static string GetPromptFile(string prompt_folder, string id)
        {
            return GetPromptFile(GetPromptSet(prompt_folder), id);
        }

        static string GetPromptFile(SOLLAVEX.Configuration.PromptSet ps, string id)
        {
            PreparePaths();

            // Hold music is not part of any set: its file comes from the MUSICONHOLDFILE
            // parameter, or onhold.wav when that lookup throws or returns null, and is placed
            // under the prompt root.
            if (id == "ONHOLD")
            {
                string fp = null;
                try
                {
                    fp = SOLLAVEX.Configuration.PhoneSystem.Root.GetParameterValue("MUSICONHOLDFILE");
                }
                catch (Exception ex)// no IVR
                {
                    Logging.QLog.Print(Logging.LogEntry.Id.Exception, "PromptBuilder.GetPromptFile", ex);
                }
                fp = fp ?? "onhold.wav";
                return Path.Combine(prompts_path_, fp);
            }

            string fn;
            string set = ps.Folder;

            if (custom_prompts.TryGetValue(id, out fn))
            {
                // append the extension automatically
                fn += ".wav";
            }
            else
            {
                SOLLAVEX.Configuration.Prompt p = null;

                try
                {
                    // An id the set does not know but that names an existing file is returned
                    // unchanged as a path; an ArgumentException from the lookup is treated as not
                    // found.
                    p = ps.GetPromptByID(id);
                    if (p == null && File.Exists(id))
                        return id; // got an absolute path
                }
                catch (ArgumentException)
                {
                }

                // Unknown ids are replaced by the set's ERROR prompt, so a bad id plays that
                // prompt instead.
                if (p == null)
                {
                    id = "ERROR";
                    p = ps.GetPromptByID(id);
                }
                fn = p.Filename;
            }
            // Result is prompt root/Sets/set folder/file name; custom prompts resolve the same way
            // with .wav added.
            string fp2 = Path.Combine(sets_path_, set);
            fp2 = Path.Combine(fp2, fn);
            return fp2;
        }

        /// <summary>
        /// Appends one NUM_ prompt per element of num, in order.
        /// </summary>
        static void MakeNumber(Number num, List<string> lst, SOLLAVEX.Configuration.PromptSet ps)
        {
            foreach (var d in num)
            {
                lst.Add(GetPromptFile(ps, "NUM_" + d.ToString()));
            }
        }

        /// <summary>
        /// Speaks an amount in words by splitting it into millions, thousands and hundreds,
        /// recursing for each three-digit group; a negative amount appends nothing. Example:
        /// 1234567 gives NUM_1 NUM_MLN, NUM_2 NUM_HNDR NUM_30+ NUM_4, NUM_THSND, NUM_5 NUM_HNDR,
        /// NUM_AND, NUM_60+ NUM_7.
        /// </summary>
        static void MakeQty(int qty, List<string> lst, SOLLAVEX.Configuration.PromptSet ps)
        {
            if (qty == 0)
            {
                lst.Add(GetPromptFile(ps, "NUM_0"));
                return;
            }

            // Set once a million or thousand group was spoken, so a remainder below 100 is
            // preceded by NUM_AND; hundreds alone do not set it, so 105 gives NUM_1 NUM_HNDR
            // NUM_5.
            bool some = false;
            if (qty >= 1000000)
            {
                MakeQty((qty / 1000000) % 1000, lst, ps);
                lst.Add(GetPromptFile(ps, "NUM_MLN"));
                qty = qty % 1000000;
                some = true;
            }
            if (qty >= 1000)
            {
                MakeQty((qty / 1000) % 1000, lst, ps);
                lst.Add(GetPromptFile(ps, "NUM_THSND"));
                qty = qty % 1000;
                some = true;
            }
            if (qty >= 100)
            {
                lst.Add(GetPromptFile(ps, "NUM_" + (qty / 100)));
                lst.Add(GetPromptFile(ps, "NUM_HNDR"));
                qty = qty % 100;
            }

            if (some && qty > 0)
            {
                lst.Add(GetPromptFile(ps, "NUM_AND"));
            }
            // Values 1 to 19 each have their own prompt.
            if (qty > 0 && qty < 20)
            {
                lst.Add(GetPromptFile(ps, "NUM_" + qty));
            }
            else if (qty >= 20)
            {
                // From 20 up the tens are spoken, with a + suffix when a unit follows: 45 gives
                // NUM_40+ NUM_5, while 40 gives just NUM_40.
                int last_num = qty % 10;
                int tens = qty - last_num;
                if (last_num > 0)
                {
                    if (last_num > 0)
                        lst.Add(GetPromptFile(ps, "NUM_" + tens + "+"));
                    lst.Add(GetPromptFile(ps, "NUM_" + last_num));
                }
                else
                {
                    lst.Add(GetPromptFile(ps, "NUM_" + tens));
                }
            }
        }

        /// <summary>
        /// Chooses the prompt set: the requested folder, or the system default ACPRMSET when none
        /// is requested or the requested one is missing, or else the first defined set. Returns
        /// null when no sets exist or anything throws.
        /// </summary>
        private static SOLLAVEX.Configuration.PromptSet GetPromptSet(string prompt_folder)
        {
            try
            {
                using (var ps_list = SOLLAVEX.Configuration.PhoneSystem.Root.GetPromptSets().GetDisposer<SOLLAVEX.Configuration.PromptSet>())
                {
                    if (!ps_list.Any())
                    {
                        Logging.QLog.Print(Logging.LogEntry.Id.CommonDebug, "GetPromptSet error: No prompt sets are defined!");
                        return null;
                    }
                    string default_folder = null;
                    string ps_folder;
                    if (!String.IsNullOrEmpty(prompt_folder))
                    {
                        ps_folder = prompt_folder;
                        Logging.QLog.Print(Logging.LogEntry.Id.CommonDebug, "Using prompts path '" + ps_folder + "'");
                    }
                    else
                    {
                        ps_folder = default_folder = SOLLAVEX.Configuration.PhoneSystem.Root.GetParameterValue("ACPRMSET");
                    }
                    var ps = ps_list.FirstOrDefault(x => x.Folder == ps_folder);
                    if (ps != null)
                    {
                        // Excluding the chosen set keeps it usable after the using block disposes
                        // the remaining sets.
                        ps_list.ExcludeFromDispose(ps);
                        return ps;
                    }

                    // Skipped when no folder was requested, because the first search already used
                    // the default.
                    if (default_folder == null)
                    {
                        Logging.QLog.Print(Logging.LogEntry.Id.CommonDebug, "Prompt set for the specified path '" + ps_folder + "' is not found, trying to find system deault prompt set");
                        ps_folder = SOLLAVEX.Configuration.PhoneSystem.Root.GetParameterValue("ACPRMSET");
                        ps = ps_list.FirstOrDefault(x => x.Folder == ps_folder);
                        if (ps != null)
                        {
                            ps_list.ExcludeFromDispose(ps);
                            return ps;
                        }
                    }
                    ps = ps_list.First();
                    Logging.QLog.Print(Logging.LogEntry.Id.CommonDebug, "System default prompt set for the specified path '" + ps_folder + "' is not found, the first one is taken: " + ps.PromptSetName);
                    ps_list.ExcludeFromDispose(ps);
                    return ps;
                }
            }
            catch (Exception ex)
            {
                Logging.QLog.Print(Logging.LogEntry.Id.Exception, "GetPromptSet", ex);
                return null;
            }
        }

        public static int PlayForeground(VceNC.Call call, bool loop, string prompt_folder, params Prompt_Info[] prompts)
        {
            var pl = GetPrompts(prompt_folder, prompts);
            return PlayForeground(call, loop, pl);
        }

        public static int PlayForeground(VceNC.Call call, bool loop, List<string> prompts)
        {
            return PlayForeground(call, loop, prompts.ToArray());
        }

        /// <summary>
        /// A null call returns 0, and so does any exception while logging or playing; otherwise the
        /// call's own return value is passed back.
        /// </summary>
        public static int PlayForeground(VceNC.Call call, bool loop, string[] prompts)
        {
            if (call == null)
                return 0;
            try
            {
                var str_prompts = string.Format("Playing: [{0}] to {1}", Helpers.Print(Files_Only(prompts)), call.CallGUID);
                Logging.QLog.Print(Logging.LogEntry.Id.CommonDebug, str_prompts);
                return call.PlayForeground(prompts, loop);
            }
            catch (Exception)
            {
            }
            return 0;
        }

        static string prompts_path_;
        static string sets_path_;

        /// <summary>
        /// Resolves against the prompt root, not a set folder.
        /// </summary>
        public static string GetPromptFromFile(string filename)
        {
            PreparePaths();
            return Path.Combine(prompts_path_, filename);
        }

        /// <summary>
        /// Returns the literal string ERROR, not a path, when no prompt set is available.
        /// </summary>
        public static string GetPrompt(string prompt_folder, string prompt)
        {
            var ps = GetPromptSet(prompt_folder);
            if (ps == null)
                return "ERROR";
            var str = GetPromptFile(ps, prompt);
            return str;
        }

        public static List<string> GetPrompts(string prompt_folder, params Prompt_Info[] prompts)
        {
            // The capacity is only a starting size; numbers and quantities can add many entries
            // each.
            var pl = new List<string>(prompts.Length * 2);
            var ps = GetPromptSet(prompt_folder);
            if (ps == null)
            {
                pl.Add("ERROR");
                return pl;
            }
            foreach (var pi in prompts)
            {
                if (pi.Is_Number)
                {
                    MakeNumber(pi.Number, pl, ps);
                }
                else if (pi.Is_Qty)
                {
                    MakeQty(pi.Qty, pl, ps);
                }
                else if (pi.Is_File)
                {
                    // File entries are passed through as given, without resolving against any
                    // folder.
                    pl.Add(pi.String);
                }
                else
                {
                    pl.Add(GetPromptFile(ps, pi.String));
                }
            }
            return pl;
        }
    }
}
