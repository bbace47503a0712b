-- The tables that the mail selection reads. PostgreSQL stands in for the application's SQL Server.
CREATE TABLE IF NOT EXISTS groups (
	grouid integer PRIMARY KEY,
	groucode varchar(20) NOT NULL,
	grouname varchar(100) NOT NULL,
	shorname varchar(50)
);

CREATE TABLE IF NOT EXISTS members (
	membid integer PRIMARY KEY,
	shorname varchar(50) NOT NULL,
	firsname varchar(50),
	lastname varchar(50),
	description varchar(200),
	mailto varchar(200),
	ccto varchar(200)
);

-- One row for each member of a group.
CREATE TABLE IF NOT EXISTS groupmembers (
	lookupid integer PRIMARY KEY,
	grouid integer NOT NULL REFERENCES groups,
	membid integer NOT NULL REFERENCES members
);
