/*
 * Registers a host command that takes two point files and gets three things from
 * PointCloud.CalcMinDistance: the smallest distance between the files and two locations, lpA and
 * lpB. It writes the distance as the command's output. It then creates a point feature at each of
 * the two locations, named from the fourth and fifth parameters. So the command changes the host's
 * feature set as well as returning a value.
 */
using System;
using SYBETRO.Tools;
using SYBETRO.Tools.Math;
using IMPluginLib;
using MsclEngine;
using MsclEngine.COM;
using static MsclEngine.COM.ComIO;

namespace SyvoZo.COM_SDK
{
    public class CmdSYBETROCalcMinDistOfTwoLines : SYBETROSlimCmd
    {
        public CmdSYBETROCalcMinDistOfTwoLines() : base("SYBETRO MEASURE DISTANCE MIN", "Measures the minimum distance between two PointClouds")
        {
        }

        /// <summary>
        /// The argument indices follow this order. Indices 0 and 1 are the files, 2 is the distance
        /// output, and 3 and 4 are the names given to the two created points.
        /// </summary>
        protected override void InitInternal(CComCmdInfo cmdInfo)
        {
            cmdInfo.ParamEnumGet().CmdParamAdd(new CComCmdParam(new CComCmdParamInfo("FileA (with X,Y,Z-Coordinates)", EParameterDirection.eIn, EParameterType.eString)));
            cmdInfo.ParamEnumGet().CmdParamAdd(new CComCmdParam(new CComCmdParamInfo("FileB (with X,Y,Z-Coordinates)", EParameterDirection.eIn, EParameterType.eString)));
            cmdInfo.ParamEnumGet().CmdParamAdd(new CComCmdParam(new CComCmdParamInfo("Distance", EParameterDirection.eOut, EParameterType.eDouble)));
            cmdInfo.ParamEnumGet().CmdParamAdd(new CComCmdParam(new CComCmdParamInfo("PointA", EParameterDirection.eIn, EParameterType.eString)));
            cmdInfo.ParamEnumGet().CmdParamAdd(new CComCmdParam(new CComCmdParamInfo("PointB", EParameterDirection.eIn, EParameterType.eString)));
        }

        protected override ECommandReturnCodes ExecuteInternal(IIMCommandArgumentEnum iIMComArgEnum)
        {
            string fileA = In<MString>(iIMComArgEnum, 0);
            string fileB = In<MString>(iIMComArgEnum, 1);

            Vec3D lpA;
            Vec3D lpB;
            // lpA and lpB are only used below, to place the two created points. They are not
            // returned to the caller as outputs.
            double minDistance = PointCloud.CalcMinDistance(fileA, fileB, out lpA, out lpB);

            // The output handle is fetched after the calculation. It is written at index 2, the
            // position where Distance is declared.
            MDbl o_dist = Out<MDbl>(iIMComArgEnum);
#pragma warning disable S2184 // Math operands should be cast before assignment
            o_dist.Value = minDistance;
#pragma warning restore S2184 // Math operands should be cast before assignment
            o_dist.Write(iIMComArgEnum, 2);

            //Create two points, one at each location, with measured info for clarity. This helps us figure out where on the parts the 2 instances are
            ((CommandBase) Command.FeaturePrimitivePointCreate(lpA.x, lpA.y, lpA.z, "Measured", (string) In<MString>(iIMComArgEnum, 3), null).Append(Command.FeaturePrimitivePointCreate(lpB.x, lpB.y, lpB.z, "Measured", (string) In<MString>(iIMComArgEnum, 4), null))).Execute();

            return ECommandReturnCodes.eSuccess;
        }
    }
}
