/*
 * Tracks the product's registration state on top of WSProductReg and reports changes through the
 * RegisterChanged event. A single lazily created RegisterMgr first initializes registration
 * through PrjUtil.IniReg. Each changing method (Save, SaveGrace, DoRegistration, DoUnregistered)
 * then calls into WSProductReg and raises a RegisterEventArgs carrying None, TrialDue or
 * Registered. The read-only properties pass the current WSProductReg values straight through.
 */
using System;
using WUL.Reg;

namespace iTunBack.Common.Config
{
    /// <summary>
    /// 注册状态：未注册、试用次数用完、已注册
    /// </summary>
    public enum RegisterType
    {
        None,
        TrialDue,
        Registered
    }

    public delegate void RegisterEventHandle(object sender, RegisterEventArgs e);

    public class RegisterEventArgs
    {
        private RegisterType registerType;
        public RegisterEventArgs(RegisterType registerType)
        {
            this.registerType = registerType;
        }

        public RegisterType RegisterType
        {
            get
            {
                return registerType;
            }
        }
    }
    public class RegisterMgr
    {
        /// <summary>
        /// Created on the first GetRegisterMgr call and reused afterwards; the check-and-create
        /// takes no lock.
        /// </summary>
        private static RegisterMgr singleRegisterMgr;
        public static RegisterMgr GetRegisterMgr()
        {
            if (null == singleRegisterMgr)
            {
                singleRegisterMgr = new RegisterMgr();
            }
            return singleRegisterMgr;
        }

        public event RegisterEventHandle RegisterChanged;

        /// <summary>
        /// IniReg runs before CheckTrial so the trial count is read after initialization. No
        /// handler can be subscribed while the constructor runs, so a TrialDue raised here reaches
        /// nobody; a subscriber learns the state by calling CheckTrial itself.
        /// </summary>
        private RegisterMgr()
        {
            PrjUtil.IniReg();
            CheckTrial();
        }

        /// <summary>
        /// Raises TrialDue when TimesLeft is zero or negative and nothing otherwise, so a remaining
        /// trial never produces a None event here.
        /// </summary>
        public void CheckTrial()
        {
            if (!(WSProductReg.TimesLeft > 0))
            {
                OnRegisterChanged(new RegisterEventArgs(RegisterType.TrialDue));
            }
        }

        protected virtual void OnRegisterChanged(RegisterEventArgs e)
        {
            if (null != RegisterChanged)
            {
                this.RegisterChanged(this, e);
            }
        }

        /// <summary>
        /// Does nothing once registered; otherwise it saves and re-checks, so a save that uses up
        /// the last trial raises TrialDue.
        /// </summary>
        public void Save()
        {
            if (!WSProductReg.Registered)
            {
                WSProductReg.Save();
                CheckTrial();
            }
        }

        /// <summary>
        /// Registered products are left alone and raise nothing. A positive value always raises
        /// None, whatever TimesLeft was. A zero or negative value raises TrialDue when TimesLeft,
        /// read before the save, plus the value is at most zero: TimesLeft 3 with -3 gives 0 and
        /// TrialDue, while -2 gives 1 and None.
        /// </summary>
        public void SaveGrace(int daysOfGrace)
        {
            if (!WSProductReg.Registered)
            {
                if (daysOfGrace > 0)
                {
                    if (WSProductReg.TimesLeft == 0)
                    {
                        WSProductReg.SaveGrace(daysOfGrace);
                        OnRegisterChanged(new RegisterEventArgs(RegisterType.None));
                    }
                    else
                    {
                        WSProductReg.SaveGrace(daysOfGrace);
                        OnRegisterChanged(new RegisterEventArgs(RegisterType.None));
                    }
                }
                else
                {
                    if (WSProductReg.TimesLeft + daysOfGrace <= 0)
                    {
                        WSProductReg.SaveGrace(daysOfGrace);
                        OnRegisterChanged(new RegisterEventArgs(RegisterType.TrialDue));
                    }
                    else
                    {
                        WSProductReg.SaveGrace(daysOfGrace);
                        OnRegisterChanged(new RegisterEventArgs(RegisterType.None));
                    }
                }
            }
        }

        /// <summary>
        /// Raises Registered only when WSProductReg accepts the details; a rejected code raises no
        /// event and returns false.
        /// </summary>
        public bool DoRegistration(string email, String product, String regCode)
        {
            if (WSProductReg.DoRegistration(email, product, regCode))
            {
                OnRegisterChanged(new RegisterEventArgs(RegisterType.Registered));
                return true;
            }
            return false;
        }

        /// <summary>
        /// Always raises exactly one event, chosen from TimesLeft as read after unregistering.
        /// </summary>
        public void DoUnregistered()
        {
            WSProductReg.DoUnregistered();
            if (!(WSProductReg.TimesLeft > 0))
            {
                OnRegisterChanged(new RegisterEventArgs(RegisterType.TrialDue));
            }
            else
            {
                OnRegisterChanged(new RegisterEventArgs(RegisterType.None));
            }
        }

        public bool Registered
        {
            get
            {
                return WSProductReg.Registered;
            }
        }

        public int TimesLeft
        {
            get
            {
                return WSProductReg.TimesLeft;
            }
        }

        public String Email
        {
            get
            {
                return WSProductReg.Email;
            }
        }

        public String RegCode
        {
            get
            {
                return WSProductReg.RegCode;
            }
        }
    }
}
