-- vtmp.din: the records as read from the readers (types as in v1200.sql).
CREATE TABLE Temp (ID INTEGER PRIMARY KEY AUTOINCREMENT, Reader LONG, CardID TEXT, Tarih JETDATE, Saat JETDATE, [check] YESNO DEFAULT 0);
CREATE UNIQUE INDEX TempKayit ON Temp (Reader, CardID, Tarih, Saat);
