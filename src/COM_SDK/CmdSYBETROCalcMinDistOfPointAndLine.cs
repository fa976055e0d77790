/*
 * Registers a host command that takes a point file and a line, given as a position plus a
 * direction vector, and asks PointCloud.CalcMinDistance for the smallest distance between them. It
 * returns that distance and the point the calculation reports through lpA. InitInternal declares
 * the parameters and ExecuteInternal reads and writes them by position, so the two methods have to
 * be changed together. Inserting or moving a parameter shifts every index after it.
 */
using System;
using SYBETRO.Tools;
using SYBETRO.Tools.Math;
using IMPluginLib;
using MsclEngine;
using MsclEngine.COM;

namespace SyvoZo.COM_SDK
{
    public class CmdSYBETROCalcMinDistOfPointAndLine : SYBETROSlimCmd
    {
        public CmdSYBETROCalcMinDistOfPointAndLine() : base("SYBETRO MEASURE DISTANCE MIN POINT_LINE", "Measures the minimum distance between PointCloud and line")
        {
        }

        /// <summary>
        /// The order of declaration sets the argument indices. Index 0 is the file, 1 to 3 are the
        /// line position, 4 to 6 are the direction, 7 to 9 are the reported point and 10 is the
        /// distance.
        /// </summary>
        protected override void InitInternal(CComCmdInfo cmdInfo)
        {
            cmdInfo.CreateParam("File (with X,Y,Z-Coordinates)", EParameterDirection.eIn, EParameterType.eString);
            cmdInfo.CreateParam("X component of line position", EParameterDirection.eIn, EParameterType.eDouble);
            cmdInfo.CreateParam("Y component of line position", EParameterDirection.eIn, EParameterType.eDouble);
            cmdInfo.CreateParam("Z component of line position", EParameterDirection.eIn, EParameterType.eDouble);

            cmdInfo.CreateParam("I component of line direction", EParameterDirection.eIn, EParameterType.eDouble);
            cmdInfo.CreateParam("J component of line direction", EParameterDirection.eIn, EParameterType.eDouble);
            cmdInfo.CreateParam("K component of line direction", EParameterDirection.eIn, EParameterType.eDouble);

            cmdInfo.CreateParam("Out X", EParameterDirection.eOut, EParameterType.eDouble);
            cmdInfo.CreateParam("Out Y", EParameterDirection.eOut, EParameterType.eDouble);
            cmdInfo.CreateParam("Out Z", EParameterDirection.eOut, EParameterType.eDouble);

            cmdInfo.CreateParam("Distance", EParameterDirection.eOut, EParameterType.eDouble);
        }

        protected override ECommandReturnCodes ExecuteInternal(IIMCommandArgumentEnum iIMComArgEnum)
        {
            // The coordinates are read as MString and stay strings. They go to the Vec3D
            // constructors in that form and are not parsed to doubles here.
            string file = ComIO.In<MString>(iIMComArgEnum, 0);
            string posX = ComIO.In<MString>(iIMComArgEnum, 1);
            string posY = ComIO.In<MString>(iIMComArgEnum, 2);
            string posZ = ComIO.In<MString>(iIMComArgEnum, 3);

            string dirX = ComIO.In<MString>(iIMComArgEnum, 4);
            string dirY = ComIO.In<MString>(iIMComArgEnum, 5);
            string dirZ = ComIO.In<MString>(iIMComArgEnum, 6);

            // The output handles are taken before the calculation and filled after it. Each one is
            // then written back at its own declared index.
            MDbl out_x = ComIO.Out<MDbl>(iIMComArgEnum);
            MDbl out_y = ComIO.Out<MDbl>(iIMComArgEnum);
            MDbl out_z = ComIO.Out<MDbl>(iIMComArgEnum);
            MDbl out_dist = ComIO.Out<MDbl>(iIMComArgEnum);

            // lpA receives the point that the calculation pairs with the minimum distance. Its x,
            // y and z become Out X, Out Y and Out Z.
            double minDistance = PointCloud.CalcMinDistance(file, new Vec3D(posX, posY, posZ), new Vec3D(dirX, dirY, dirZ), out Vec3D lpA);

#pragma warning disable S2184 // Math operands should be cast before assignment
            out_x.Value = lpA.x;
            out_y.Value = lpA.y;
            out_z.Value = lpA.z;
            out_dist.Value = minDistance;
#pragma warning restore S2184 // Math operands should be cast before assignment

            // These indices must match the order in InitInternal. For example, Distance is the
            // eleventh parameter declared, so it is written at index 10.
            out_x.Write(iIMComArgEnum, 7);
            out_y.Write(iIMComArgEnum, 8);
            out_z.Write(iIMComArgEnum, 9);
            out_dist.Write(iIMComArgEnum, 10);

            // The method returns success on every path through it. If CalcMinDistance throws, the
            // exception passes out of this method because nothing here catches it.
            return ECommandReturnCodes.eSuccess;
        }
    }
}
