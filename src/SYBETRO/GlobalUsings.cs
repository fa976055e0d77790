// DLog is a namespace; this alias lets every file reach DLog.Logger / DLog.LogManager with only
// "using SYBETRO.Tools.LoggingSystem;". A file must not declare the same alias again (CS1537).
global using DLog = SYBETRO.Tools.LoggingSystem.DLog;
