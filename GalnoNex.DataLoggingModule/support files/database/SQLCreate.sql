CREATE TABLE @table_name@ (
  DeviceName VARCHAR(50),
  DeviceStatus VARCHAR(50),
  Pressure VARCHAR(50),
  Temperature VARCHAR(50),
  VolumetricFlow VARCHAR(50),
  MassFlow VARCHAR(50),
  Totalizer VARCHAR(50),
  SetPoint VARCHAR(50),
  Gas VARCHAR(50),
  LogDate VARCHAR(50),
  LogTime VARCHAR(50)
)
