CREATE TABLE @table_name@ (
  DeviceName TEXT(50),
  DeviceStatus TEXT(50),
  Pressure TEXT(50),
  Temperature TEXT(50),
  VolumetricFlow TEXT(50),
  MassFlow TEXT(50),
  Totalizer TEXT(50),
  SetPoint TEXT(50),
  Gas TEXT(50),
  LogDate TEXT(50),
  LogTime TEXT(50)
)
