/*
 * Restarts the measurement through AbortAndRestart after any of its superiors adjusts. Unlike the
 * other restart dep infos, its superior list is supplied by the caller.
 */
using Common.DR;
using System;
using Keysight.SA.Data;
using BriroDor.Application;
using BriroDor.Utils;

namespace BriroDor.Measurements.TdCdp{
    public class ChipAbortAndRestartDepInfo : DependencyInfo
        {
        IMeasurement _theMeas;
        public ChipAbortAndRestartDepInfo(IMeasurement meas, Type[] superiors)
            : base(superiors) {
            _theMeas = meas;
            }
        public override void Adjust() {
            _theMeas.AbortAndRestart();
            }
        }
    }
