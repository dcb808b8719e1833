/*
 * Keeps the cyclic prefix length mode and its Auto flag in agreement in both directions.
 * FirstChange handles the flag side: turning Auto on sets the mode to Auto. Adjust handles the
 * mode side: Auto sets the flag, and Normal or Extended clear it. For example, choosing Extended
 * clears the flag, and turning the flag back on sets the mode to Auto again.
 */
using Common.DR;
using BriroDor.Application;
using BriroDor.InstInterfaces;
using BriroDor.GpsaTypes;
using Keysight.SA.Data;
using BriroDor.Measurements.Lte;
using AppData = BriroDor.AppData;

namespace BriroDor.Measurements.LteAdvEvm
{
    public class CpLengthModeAutoDepInfo : DataObjDepInfo
    {
        IEnumParameter m_cpLengthMode;
        IBooleanParameter m_cpLengthModeAuto;

        public CpLengthModeAutoDepInfo(IEnumParameter cpLengthMode, IBooleanParameter cpLengthModeAuto, string name, string[] superiors)
            : base(cpLengthModeAuto, superiors, name)
        {
            m_cpLengthMode = cpLengthMode;
            m_cpLengthModeAuto = cpLengthModeAuto;
        }

        public override void FirstChange()
        {
            base.FirstChange();

            // if Auto is true (being toggled to on), set it to that.
            if (m_cpLengthModeAuto.Value == true)
            {
                m_cpLengthMode.Value = LteCpLengthMode.Auto;
            }
        }

        public override void Adjust()
        {
            base.Adjust();

            switch ((LteCpLengthMode)m_cpLengthMode.Value)
            {
                case LteCpLengthMode.Auto:
                    m_cpLengthModeAuto.Value = true;
                    break;

                case LteCpLengthMode.Normal:
                    m_cpLengthModeAuto.Value = false;
                    break;

                case LteCpLengthMode.Extended:
                    m_cpLengthModeAuto.Value = false;
                    break;

                // Any other mode value leaves the Auto flag unchanged.
                default:
                    break;
            }
        }
    }
}
