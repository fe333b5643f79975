-- Schema of registration.mdb for the SQLite stand-in of the Jet OLE DB provider
-- (stubs/JetOleDb), run when the database file is first created. Tables and columns are the ones
-- the SQL in src/Functions.prg.cs (CYTEBEXEvent) and 006_WebApplication/src/WebApp.cs names.

CREATE TABLE Events (
    EventID INTEGER PRIMARY KEY,
    EventTitle TEXT,
    EventDate DATETIME,
    EventStartTime TEXT,
    EventLocation TEXT,
    EventDescription TEXT,
    EventCost DECIMAL,
    EventOpen BOOLEAN,
    EventUrl TEXT
);

-- Registration takes whole rows of PendingRegistration (insert into Registration select *), so
-- both have the same columns in the same order. ConfNum is the confirmation number.
CREATE TABLE PendingRegistration (
    ConfNum INTEGER PRIMARY KEY AUTOINCREMENT,
    EventID INTEGER,
    Name TEXT,
    Addr1 TEXT,
    Addr2 TEXT,
    City TEXT,
    State TEXT,
    Zip TEXT,
    Phone TEXT,
    Email TEXT,
    DogName TEXT,
    DogAge TEXT,
    DogBreed TEXT,
    Amt DECIMAL,
    SystemTS DATETIME,
    PaymentBy TEXT
);

CREATE TABLE Registration (
    ConfNum INTEGER PRIMARY KEY,
    EventID INTEGER,
    Name TEXT,
    Addr1 TEXT,
    Addr2 TEXT,
    City TEXT,
    State TEXT,
    Zip TEXT,
    Phone TEXT,
    Email TEXT,
    DogName TEXT,
    DogAge TEXT,
    DogBreed TEXT,
    Amt DECIMAL,
    SystemTS DATETIME,
    PaymentBy TEXT
);

-- Event 20 is the one 004_TestCYTEBEX registers for; its EventUrl names 006's event page
-- (frmHerdingWithSytelio.aspx). Event 19 is closed, so the events list shows no Open link for it.
INSERT INTO Events (EventID, EventTitle, EventDate, EventStartTime, EventLocation, EventDescription, EventCost, EventOpen, EventUrl)
VALUES (20, 'Herding Seminar', '2008-10-18 00:00:00', '8:00am', 'Springfield', 'Herding with Pat Example', 125.00, 1, 'frmHerdingWithSytelio');
INSERT INTO Events (EventID, EventTitle, EventDate, EventStartTime, EventLocation, EventDescription, EventCost, EventOpen, EventUrl)
VALUES (19, 'Herding Clinic', '2008-06-14 00:00:00', '9:00am', 'Springfield', 'Herding with Pat Example', 95.00, 0, 'frmHerdingWithSytelio');
