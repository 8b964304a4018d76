CREATE TABLE State (StateId INTEGER PRIMARY KEY, Name);
CREATE TABLE County (CountyId INTEGER PRIMARY KEY, Name, StateId);
CREATE TABLE City (CityId INTEGER PRIMARY KEY, Name, ChangeDate, IsActive, CountyId, SettlementType);
